/*
 * Fills the results tab of the turbine design form from properties stored in the project, and
 * keeps the input controls enabled or disabled to match the options chosen. The Calculate button
 * runs the main sequence: PopulateDataModel, then UpdateBladeDesign on the data container, then
 * PopulateResults. PopulateResults reads each value under a container read lock, converts it to a
 * fixed display unit, formats it into a label, and stores six velocity values in form fields. Each
 * option handler has a parameterless twin so its enable rule can be reapplied directly, and a set
 * *Param flag keeps the matching text box disabled whatever the option. SketchPanel_Paint scales
 * hub and shroud coordinate lists into the panel and draws the profile, falling back to a blank
 * panel if anything fails.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Melmedex.Core.Units;

namespace Melmedex.TurboSystem.RTDGUI
{
    /// <summary>
    /// Summary description for GUIForm.
    /// </summary>
    public partial class GUIForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Reads every displayed output and echoed input back from the project and writes it into
		/// labels, all while holding the container's read lock. Most values use the "0.###" format,
		/// which keeps up to three decimals and drops trailing zeros, so 12.3456 shows as "12.346"
		/// and 5.0 as "5". Values from guiDataModel are written as they are, while project Quantity
		/// values are first converted to a named unit.
		/// </summary>
		private void PopulateResults()
		{
			// Reused for each Quantity lookup below; it holds only the most recent property read.
			Quantity rprop;

			// The using block disposes the lock object on exit, including when an exception leaves
			// the block early, such as the unknown-correlation case below.
			using (((Melmedex.Core.Commands.IReadLockContainer)context).ContainerReadLock(wbOperations.GetDataReference().Container))
			{
				// Outputs

				// Velocity triangle values
				lblMach2.Text = string.Format("{0:0.###}", guiDataModel.Mach2);
				// The guiDataModel values shown here are written unconverted, unlike the Quantity
				// properties that follow.
				lblMachRel2.Text = string.Format("{0:0.###}", guiDataModel.MachRel2);
                rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "U2");
				// GetConvertedValue returns the number in the requested unit, so the label shows
				// metres per second whatever unit the property is stored in.
				lblU2.Text = string.Format("{0:0.###}", rprop.GetConvertedValue("m s^-1"));
				rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "V2");
				lblV2.Text = string.Format("{0:0.###}", rprop.GetConvertedValue("m s^-1"));
				rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "W2");
				lblW2.Text = string.Format("{0:0.###}", rprop.GetConvertedValue("m s^-1"));
				rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Vw2");
				lblVw2.Text = string.Format("{0:0.###}", rprop.GetConvertedValue("m s^-1"));
				rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Vr2");
				lblVr2.Text = string.Format("{0:0.###}", rprop.GetConvertedValue("m s^-1"));
				rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Alpha2");
				lblAlpha2.Text = string.Format("{0:0.###}", rprop.GetConvertedValue("degree"));
				rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Beta2");
				lblBeta2.Text = string.Format("{0:0.###}", rprop.GetConvertedValue("degree"));

				// At station 3, the absolute Mach number comes from the rms value and the relative
				// Mach number from the shroud value, matching the velocity properties read next.
				lblMach3.Text = string.Format("{0:0.###}", guiDataModel.Mach3rms);
				lblMachRel3.Text = string.Format("{0:0.###}", guiDataModel.MachRel3shroud);
                rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "U3shroud");
				lblU3.Text = string.Format("{0:0.###}", rprop.GetConvertedValue("m s^-1"));
				rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "V3rms");
				lblV3.Text = string.Format("{0:0.###}", rprop.GetConvertedValue("m s^-1"));
				rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "W3shroud");
				lblW3.Text = string.Format("{0:0.###}", rprop.GetConvertedValue("m s^-1"));
				rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Vw3rms");
				lblVw3.Text = string.Format("{0:0.###}", rprop.GetConvertedValue("m s^-1"));
				rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Vax3rms");
				lblVax3.Text = string.Format("{0:0.###}", rprop.GetConvertedValue("m s^-1"));
				rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Alpha3");
				lblAlpha3.Text = string.Format("{0:0.###}", rprop.GetConvertedValue("degree"));
				rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Beta3shroud");
				// The Beta3shroud property also feeds lblBeta3shr in the dimensions group below,
				// so the same value appears in two labels.
				lblBeta3shroud.Text = string.Format("{0:0.###}", rprop.GetConvertedValue("degree"));

				// Dimensional quantities
                rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "D2");
				// Lengths are shown in millimetres with up to three decimals, e.g. 0.0625 m
				// becomes "62.5".
				lblD2.Text = string.Format("{0:0.###}", rprop.GetConvertedValue("mm"));
				rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "TipWidth");
				lblTipWidth.Text = string.Format("{0:0.###}", rprop.GetConvertedValue("mm"));
				rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "D3hub");
				lblD3hub.Text = string.Format("{0:0.###}", rprop.GetConvertedValue("mm"));
				rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "D3shroud");
				lblD3shroud.Text = string.Format("{0:0.###}", rprop.GetConvertedValue("mm"));
				lblDiameterRatio.Text = string.Format("{0:0.###}", guiDataModel.DiameterRatio);
				rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Beta3");
				lblBeta3.Text = string.Format("{0:0.###}", rprop.GetConvertedValue("degree"));
				rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Beta3shroud");
				lblBeta3shr.Text = string.Format("{0:0.###}", rprop.GetConvertedValue("degree"));
				rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Beta3hub");
				lblBeta3hub.Text = string.Format("{0:0.###}", rprop.GetConvertedValue("degree"));
				lblImpellerLength.Text = string.Format("{0:0.###}", guiDataModel.ImpellerLength);
				lblRelVelRatio.Text = string.Format("{0:0.###}", guiDataModel.RelVelRatShroud);
				lblFlowCoeff.Text = string.Format("{0:0.###}", guiDataModel.VelRatio1);
				lblExpRatioTs.Text = string.Format("{0:0.###}", guiDataModel.ExpRatioTs);
				lblChkRatio.Text = string.Format("{0:0.###}", guiDataModel.OvrChkRatio);

				// The E3 format gives scientific notation with three decimals, e.g. 0.00012345
				// shows as "1.235E-004".
				lblMrToP.Text = string.Format("{0:E3}", guiDataModel.MrootToverP);

				rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Power");
				lblPower.Text = string.Format("{0:0.###}", rprop.GetConvertedValue("kW"));

				lblReaction.Text = string.Format("{0:0.###}", guiDataModel.Reaction);
				lblSpeedRatioStatic.Text = string.Format("{0:0.###}", guiDataModel.VelRatio2);
				lblLoading.Text = string.Format("{0:0.###}", guiDataModel.Loading);
				lblNs.Text = string.Format("{0:0.###}", guiDataModel.Ns);

				// Calculations at the outlet

				rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "T3");
				// Temperatures keep at most one decimal, and the pressures below always show two,
				// e.g. 101.3 kPa shows as "101.30".
				lblT3.Text = string.Format("{0:0.#}", rprop.GetConvertedValue("K"));
				rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "T03");
				lblT03.Text = string.Format("{0:0.#}", rprop.GetConvertedValue("K"));
				rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "P3");
				lblP3.Text = string.Format("{0:0.00}", rprop.GetConvertedValue("kPa"));
				rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "P03");
				lblP03.Text = string.Format("{0:0.00}", rprop.GetConvertedValue("kPa"));
				// The efficiencies are fractions scaled to percent with one fixed decimal, e.g.
				// 0.8234 shows as "82.3".
				lblEtaStageTS.Text = string.Format("{0:0.0}", guiDataModel.EtaStageTS * 100);
				lblEtaStageTT.Text = string.Format("{0:0.0}", guiDataModel.EtaStageTT * 100);
				lblEtaImpTS.Text = string.Format("{0:0.0}", guiDataModel.EtaImpTS * 100);
				lblEtaImpTT.Text = string.Format("{0:0.0}", guiDataModel.EtaImpTT * 100);
				lblLoadLoss.Text = string.Format("{0:0.###}", guiDataModel.LoadLoss);
				lblFricLoss.Text = string.Format("{0:0.###}", guiDataModel.FricLoss);
				lblClearLoss.Text = string.Format("{0:0.###}", guiDataModel.ClearLoss);
				lblIncLoss.Text = string.Format("{0:0.###}", guiDataModel.IncLoss);
				lblExitLoss.Text = string.Format("{0:0.###}", guiDataModel.ExitLoss);
				lblTotalLoss.Text = string.Format("{0:0.###}", guiDataModel.TotalLoss);

				// Inputs

				rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "StagTemp");
				lblT01.Text = string.Format("{0:0.###}", rprop.GetConvertedValue("K"));
				rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "StagPressure");
				lblP01.Text = string.Format("{0:0.###}", rprop.GetConvertedValue("kPa"));
				rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "MassFlow");
				lblMass.Text = string.Format("{0:0.###}", rprop.GetConvertedValue("kg s^-1"));
                // ExpRatio is stored as a plain boxed value, not a Quantity, and the (float)
                // unboxing cast succeeds only when the stored object is a float.
                lblExpTT.Text = string.Format("{0:0.###}", (float)context.Project.GetProperty(wbOperations.GetDataReference(), "ExpRatio"));
				rprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Omega");
				lblrpm.Text = string.Format("{0:0.###}", rprop.GetConvertedValue("rev min^-1"));
				lblUoverC.Text = string.Format("{0:0.###}", (float)context.Project.GetProperty(wbOperations.GetDataReference(), "SpeedRatio"));
				// When the user-efficiency option is stored as true, the label shows that
				// efficiency as a percent. Otherwise it shows a short name for the correlation
				// chosen in etaCorrelList.
				if ((bool)context.Project.GetProperty(wbOperations.GetDataReference(), "EtaUserOpt"))
				{
					lblEff.Text = string.Format("{0:0.#}", (float)context.Project.GetProperty(wbOperations.GetDataReference(), "EtaUser") * 100);
				}
				else
				{
					// Only indexes 0 and 1 are handled. Any other value, including -1 for no
					// selection, throws and ends PopulateResults with the remaining labels not
					// updated.
					switch (etaCorrelList.SelectedIndex)
					{
						case 0:
							lblEff.Text = "Suhrmn";
							break;
						case 1:
							lblEff.Text = "Baines";
							break;
						default:
							throw new ApplicationException("VistaRTD: Unknown stage efficiency correlation selection.");
					}

				}

				// Nozzle efficiency is also a stored fraction shown as a percent with at most one
				// decimal.
				lblNozzleEff.Text = string.Format("{0:0.#}", (float)context.Project.GetProperty(wbOperations.GetDataReference(), "EtaNozzle") * 100);
				lblAFR.Text = string.Format("{0:0.###}", (float)context.Project.GetProperty(wbOperations.GetDataReference(), "AFR"));
				// The AFR text is always written, but the value and its title are shown only when
				// AFROpt is true.
				if ((bool)context.Project.GetProperty(wbOperations.GetDataReference(), "AFROpt"))
				{
					lblAFRTitle.Visible = true;
					lblAFR.Visible = true;
				}
				else
				{
					lblAFRTitle.Visible = false;
					lblAFR.Visible = false;
				}
				// The user Cp and R values are always formatted, and FixedOpt then decides whether
				// the four related labels are visible.
				Quantity aprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "CpUser");
				lblSpecHtUser.Text = string.Format("{0:0.###}", aprop.GetConvertedValue("J kg^-1 K^-1"));
				Quantity bprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "RUser");
				lblGasConstUser.Text = string.Format("{0:0.###}", bprop.GetConvertedValue("J kg^-1 K^-1"));
				if ((bool)context.Project.GetProperty(wbOperations.GetDataReference(), "FixedOpt"))
				{
					lblSpecHtUserTitle.Visible = true;
					lblSpecHtUser.Visible = true;
					lblGasConstUserTitle.Visible = true;
					lblGasConstUser.Visible = true;
				}
				else
				{
					lblSpecHtUserTitle.Visible = false;
					lblSpecHtUser.Visible = false;
					lblGasConstUserTitle.Visible = false;
					lblGasConstUser.Visible = false;
				}

				Quantity sprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "ImpellerThickness");
				lblImpThk.Text = string.Format("{0:0.###}", sprop.GetConvertedValue("mm"));
				// ImpellerNumber is stored as a boxed int and shown with no decimals.
				lblImpNum.Text = string.Format("{0:0}", (int)context.Project.GetProperty(wbOperations.GetDataReference(), "ImpellerNumber"));
				lblShrRat.Text = string.Format("{0:0.###}", ((float)context.Project.GetProperty(wbOperations.GetDataReference(), "ShroudRatio")));
				lblHubRat.Text = string.Format("{0:0.###}", (float)context.Project.GetProperty(wbOperations.GetDataReference(), "HubRatio"));

				lblNozChkRatio.Text = string.Format("{0:0.###}", guiDataModel.NozChkRatio);

				sprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "NozExitDiameter");
				lblNozExitDiam.Text = string.Format("{0:0.###}", sprop.GetConvertedValue("mm"));
				sprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "NozVlessRatio");
				lblNozVlessRatio.Text = string.Format("{0:0.###}", sprop.GetConvertedValue("mm"));
				sprop = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "NozThtArea");
				// The throat area is converted to square millimetres and rounded to a whole
				// number.
				lblNozThtArea.Text = string.Format("{0:0}", sprop.GetConvertedValue("mm^2"));

				// Display or not losses coefficients if necessary

				if (radioCorrelationEff.Checked)
					ShowLosses(true);
				else
					ShowLosses(false);

				// Display corresponding velocity values in velocity triangles

                Quantity o2 = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "U2");
                // The velocity-triangle labels carry an "=   " prefix and at most one decimal,
                // e.g. 312.46 m/s shows as "=   312.5".
                vtlblU2.Text = "=   " + string.Format("{0:0.#}", o2.GetConvertedValue("m s^-1"));
				Quantity o3 = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "V2");
				vtlblV2.Text = "=   " + string.Format("{0:0.#}", o3.GetConvertedValue("m s^-1"));
				Quantity o4 = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "W2");
				vtlblW2.Text = "=   " + string.Format("{0:0.#}", o4.GetConvertedValue("m s^-1"));
				Quantity o5 = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Vw2");
				vtlblVw2.Text = "=   " + string.Format("{0:0.#}", o5.GetConvertedValue("m s^-1"));
				Quantity o6 = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Vr2");
				vtlblVr2.Text = "=   " + string.Format("{0:0.#}", o6.GetConvertedValue("m s^-1"));
				Quantity o7 = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "U3shroud");
				vtlblU3.Text = "=   " + string.Format("{0:0.#}", o7.GetConvertedValue("m s^-1"));
				Quantity o8 = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "V3rms");
				vtlblV3.Text = "=   " + string.Format("{0:0.#}", o8.GetConvertedValue("m s^-1"));
				Quantity o9 = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "W3shroud");
				vtlblW3.Text = "=   " + string.Format("{0:0.#}", o9.GetConvertedValue("m s^-1"));
				Quantity o11 = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Vw3rms");
				vtlblVw3.Text = "=   " + string.Format("{0:0.#}", o11.GetConvertedValue("m s^-1"));
				Quantity o12 = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Vax3rms");
				vtlblVax3.Text = "=   " + string.Format("{0:0.#}", o12.GetConvertedValue("m s^-1"));

				Quantity ap1 = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "U2");
                // These six fields keep velocity values as float in m/s after the lock is
                // released, so other members of the form can use them without reading the project
                // again.
                u2 = (float)ap1.GetConvertedValue("m s^-1");
				Quantity ap2 = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Vw2");
				vw2 = (float)ap2.GetConvertedValue("m s^-1");
				Quantity ap3 = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Vr2");
				vr2 = (float)ap3.GetConvertedValue("m s^-1");
				Quantity ap4 = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "U3shroud");
				u3shroud = (float)ap4.GetConvertedValue("m s^-1");
				Quantity ap5 = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Vw3rms");
				vw3rms = (float)ap5.GetConvertedValue("m s^-1");
				Quantity ap6 = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Vax3rms");
				vax3rms = (float)ap6.GetConvertedValue("m s^-1");

				// Runs last, after every SI value has been written, so useImperial sees labels
				// that are already filled.
				if (!guiDataModel.SIunits)
					useImperial();
			}
		}

		/// <summary>
		/// Shows or hides the loss-coefficient section as one unit: the section title plus the
		/// title and value of each of its six rows. PopulateResults passes whether the
		/// correlation-efficiency option is checked.
		/// </summary>
		private void ShowLosses(bool flag)
		{
			lblLossesTitle.Visible = flag;
			lblLoadLossTitle.Visible = flag;
			lblFricLossTitle.Visible = flag;
			lblClearLossTitle.Visible = flag;
			lblIncLossTitle.Visible = flag;
			lblExitLossTitle.Visible = flag;
			lblTotalLossTitle.Visible = flag;
			lblLoadLoss.Visible = flag;
			lblFricLoss.Visible = flag;
			lblClearLoss.Visible = flag;
			lblIncLoss.Visible = flag;
			lblExitLoss.Visible = flag;
			lblTotalLoss.Visible = flag;
		}

		/// <summary>
		/// The steps run in order, and PopulateResults reads the properties only after
		/// UpdateBladeDesign returns, so the labels show the updated design. If any step throws,
		/// the later steps are skipped, so the tab switch and repaints happen only on success.
		/// </summary>
		private void btnCalculate_Click(object sender, System.EventArgs e)
		{
			try
			{
				PopulateDataModel();
				wbOperations.UpdateBladeDesign(context, wbOperations.GetDataReference().Container);
				PopulateResults();
				tabControl1.SelectTab(tabPageResults);
                
				// Forces both panels to repaint, so their Paint handlers run again with the new
				// values.
				SketchPanel.Refresh();
				VelTriIn.Refresh();
			}
			catch (Exception excep)
			{
				// Failures are reported in an error dialog and the form stays open with its inputs
				// unchanged.
				MessageBox.Show(excep.Message.ToString(), "Melmedex Workbench", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();

		}

		/// <summary>
		/// Clears an error state: it re-enables the calculation group, hides this button, clears
		/// the message, and returns to the tab index held in tab and the control held in entry.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			calculationBox.Enabled = true;
			btnOK.Visible = false;
			lblErrorMsg.Text = "" ;
			tabControl1.SelectedIndex = tab;
			entry.Focus();
		}

		private void chkZeroBetaInlet_CheckedChanged(object sender, System.EventArgs e)
		{
			// The event handler only forwards to the parameterless overload, so the same rule can
			// be applied in code without an event. The other paired handlers below follow this
			// pattern.
			chkZeroBetaInlet_CheckedChanged();
		}

		private void chkZeroBetaInlet_CheckedChanged()
		{
			// A zero inlet beta forces alpha input and locks both the beta option and the
			// exit-angle group. Setting radioInletAlpha.Checked raises its CheckedChanged when the
			// value changes, and that handler then updates the angle text boxes.
			if (chkZeroBetaInlet.Checked)
			{
				radioInletAlpha.Checked = true;
				radioInletBeta.Checked = false;
				radioInletBeta.Enabled = false;
				exitAngleBox.Enabled = false;
			}
			else
			{
				// Unchecking re-enables these controls but leaves the alpha option selected.
				radioInletBeta.Enabled = true;
				exitAngleBox.Enabled = true;
			}
		}

		private void radioFixed_CheckedChanged(object sender, System.EventArgs e)
		{
			radioFixed_CheckedChanged();
		}

		private void radioFixed_CheckedChanged()
		{
			// Each property box is editable only when the fixed option is checked and its own flag
			// is false. Leaving the fixed option disables both boxes.
			if (radioFixed.Checked)
			{
				if (cpParam)
				{
					txtCpUser.Enabled = false;
				}
				else
				{
					txtCpUser.Enabled = true;
				}
				if (rParam)
				{
					txtRUser.Enabled = false;
				}
				else
				{
					txtRUser.Enabled = true;
				}
			}
			else
			{
				txtCpUser.Enabled = false;
				txtRUser.Enabled = false;
			}
		}

		private void radioAFR_CheckedChanged(object sender, System.EventArgs e)
		{
			radioAFR_CheckedChanged();
		}

		private void radioAFR_CheckedChanged()
		{
			// Same rule as the fixed-property option: the AFR box is editable only when this
			// option is checked and afrParam is false.
			if (radioAFR.Checked)
			{
				if (afrParam)
				{
					txtAFR.Enabled = false;
				}
				else
				{
					txtAFR.Enabled = true;
				}
			}
			else
				txtAFR.Enabled = false;
		}

		private void radioInletBeta_CheckedChanged(object sender, System.EventArgs e)
		{
			radioInletBeta_CheckedChanged();
		}

		private void radioInletBeta_CheckedChanged()
		{
			// Acts only when this option becomes checked. When alpha is chosen instead, the alpha
			// handler disables txtBeta2User, so each pair of angle boxes has at most one enabled.
			if (radioInletBeta.Checked)
			{
				if (beta2Param)
				{
					txtBeta2User.Enabled = false;
				}
				else
				{
					txtBeta2User.Enabled = true;
				}
				txtAlpha2User.Enabled = false;
			}
		}

		private void radioInletAlpha_CheckedChanged(object sender, System.EventArgs e)
		{
			radioInletAlpha_CheckedChanged();
		}

		private void radioInletAlpha_CheckedChanged()
		{
			// Mirror of the inlet-beta handler: enables the alpha box unless alpha2Param is set,
			// and always disables the beta box.
			if (radioInletAlpha.Checked)
			{
				if (alpha2Param)
				{
					txtAlpha2User.Enabled = false;
				}
				else
				{
					txtAlpha2User.Enabled = true;
				}
				txtBeta2User.Enabled = false;
			}

		}

		private void radioExitBeta_CheckedChanged(object sender, System.EventArgs e)
		{
			radioExitBeta_CheckedChanged();
		}

		private void radioExitBeta_CheckedChanged()
		{
			// The exit angles follow the same pairing as the inlet ones, using beta3Param and
			// alpha3Param.
			if (radioExitBeta.Checked)
			{
				if (beta3Param)
				{
					txtBeta3User.Enabled = false;
				}
				else
				{
					txtBeta3User.Enabled = true;
				}
				txtAlpha3User.Enabled = false;
			}
		}

		private void radioExitAlpha_CheckedChanged(object sender, System.EventArgs e)
		{
			radioExitAlpha_CheckedChanged();
		}

		private void radioExitAlpha_CheckedChanged()
		{
			if (radioExitAlpha.Checked)
			{
				if (alpha3Param)
				{
					txtAlpha3User.Enabled = false;
				}
				else
				{
					txtAlpha3User.Enabled = true;
				}
				txtBeta3User.Enabled = false;
			}
		}

		private void radioUserEfficiency_CheckedChanged(object sender, System.EventArgs e)
		{
			radioUserEfficiency_CheckedChanged();
		}

		private void radioUserEfficiency_CheckedChanged()
		{
			// With user efficiency, only the efficiency text box can be edited, and only if
			// etaParam is false. With a correlation, the list is enabled and the roughness list
			// depends on the selected correlation.
			if (radioUserEfficiency.Checked)
			{
				// User input for efficiency
				// Efficiency correlation is unavailable
				// Roughness level is unavailable
				if (etaParam)
				{
					txtEfficiency.Enabled = false;
				}
				else
				{
					txtEfficiency.Enabled = true;
				}
				etaCorrelList.Enabled = false;
				roughList.Enabled = false;
			}
			else
			{
				// An efficiency correlation is selected
				// User input for efficiency is unavailable
				// Roughness level is maybe available
				txtEfficiency.Enabled = false;
				etaCorrelList.Enabled = true;

				// Only correlation index 0 needs a roughness level. Any other index, including -1
				// for no selection, disables roughList here instead of throwing.
				if (etaCorrelList.SelectedIndex == 0)//Suhrmann's correlation requires input of roughness level
					roughList.Enabled = true;
				else
					roughList.Enabled = false;
			}
		}

		private void etaCorrelList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Applies the same roughness rule when the selection changes, but throws for any index
			// other than 0 or 1.
			switch (etaCorrelList.SelectedIndex)
			{
				case 0://Suhrmann's correlation requires input of roughness level
					roughList.Enabled = true;
					break;
				case 1://Baines' correlation doesn't requires input of roughness level
					roughList.Enabled = false;
					break;
				default:
					throw new ApplicationException("VistaRTD: Unknown option selected for efficiency correlation.");
			}
		}

		private void radioLengthCorrel_CheckedChanged(object sender, System.EventArgs e)
		{
			radioLengthCorrel_CheckedChanged();
		}

		/// <summary>
		/// When the length correlation is checked, the length box is always disabled. Otherwise it
		/// is editable only if lengthParam is false.
		/// </summary>
		private void radioLengthCorrel_CheckedChanged()
		{
			// If Baines' correlation is selected 
			// then user input of impeller length is not available. 

			if (radioLengthCorrel.Checked)
			{
				txtImpellerLengthUser.Enabled = false;
			}
			else
			{
				if (lengthParam)
				{
					txtImpellerLengthUser.Enabled = false;
				}
				else
				{
					txtImpellerLengthUser.Enabled = true;
				}
			}
		}

		private void radioClearRatio_CheckedChanged(object sender, System.EventArgs e)
		{
			radioClearRatio_CheckedChanged();
		}

		/// <summary>
		/// Exactly one of the two clearance inputs can be editable, either the ratio or the
		/// absolute clearance, and each is still blocked when its own flag is set.
		/// </summary>
		private void radioClearRatio_CheckedChanged()
		{
			// If Baines' is chosen as a loss model,
			// tip clearance is not available for input.
			// But clearance/tip_height ratio is available for input.

			if (radioClearRatio.Checked)
			{
				if (clearRatioParam)
				{
					txtClearRatioUser.Enabled = false;
				}
				else
				{
					txtClearRatioUser.Enabled = true;
				}
				txtClearUser.Enabled = false;
			}
			else
			{
				txtClearRatioUser.Enabled = false;
				if (clearParam)
				{
					txtClearUser.Enabled = false;
				}
				else
				{
					txtClearUser.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Clicking a page, group box, panel or the form itself moves keyboard focus to the tab
		/// control. Each of the click handlers below does only this.
		/// </summary>
		private void tabPageGeom_Click(object sender, System.EventArgs e)
		{
			tabControl1.Focus();
		}

		private void tabPageAero_Click(object sender, System.EventArgs e)
		{
			tabControl1.Focus();
		}

		private void SketchPanel_Click(object sender, System.EventArgs e)
		{
			tabControl1.Focus();
		}

		private void unitsBox_Click(object sender, System.EventArgs e)
		{
			tabControl1.Focus();
		}

		private void buttonsBox_Click(object sender, System.EventArgs e)
		{
			tabControl1.Focus();
		}

		private void impellerBox_Click(object sender, System.EventArgs e)
		{
			tabControl1.Focus();
		}

		private void exitAngleBox_Click(object sender, System.EventArgs e)
		{
			tabControl1.Focus();
		}

		private void inletAngleBox_Click(object sender, System.EventArgs e)
		{
			tabControl1.Focus();
		}

		private void anglesBox_Click(object sender, System.EventArgs e)
		{
			tabControl1.Focus();
		}

		private void propertiesBox_Click(object sender, System.EventArgs e)
		{
			tabControl1.Focus();
		}

		private void efficiencyBox_Click(object sender, System.EventArgs e)
		{
			tabControl1.Focus();
		}

		private void operatingBox_Click(object sender, System.EventArgs e)
		{
			tabControl1.Focus();
		}

		private void GUIForm_Click(object sender, System.EventArgs e)
		{
			tabControl1.Focus();
		}

		private void nozzleEfficiencyBox_Click(object sender, System.EventArgs e)
		{
			tabControl1.Focus();
		}

		private void stageEfficiencyBox_Click(object sender, System.EventArgs e)
		{
			tabControl1.Focus();
		}

		/// <summary>
		/// Draws the impeller meridional outline, with hub and shroud as five-point curves, plus
		/// red ticks and labels marking stations 2 and 3. Only list indexes 1 to 5 are used, so
		/// each coordinate list needs at least six entries. A short list or a failed cast throws
		/// and is handled by the catch at the end.
		/// </summary>
		private void SketchPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
            try
            {
                float[] xout = new float[5];
                float[] yout = new float[5];
                float x1, x2, f;
                Graphics g = e.Graphics;
                using (Pen pn1 = new Pen(System.Drawing.Color.Black, 1), pn2 = new Pen(System.Drawing.Color.Red, 1))
                {
                PointF[] p1 = new PointF[5];
                PointF[] p2 = new PointF[5];
                PointF[] p3 = new PointF[2];
                float h1, h2, dx, dy;
                // The panel size and the margins dx (35 px) and dy (15 px) set the area the
                // geometry must fit in. dx also sets the length of the station ticks.
                h1 = (float)SketchPanel.Size.Width;
                h2 = (float)SketchPanel.Size.Height;
                dx = 35;
                dy = 15;
                List<Quantity> xhubcoord = new List<Quantity>();
                List<Quantity> yhubcoord = new List<Quantity>();
                List<Quantity> xshroudcoord = new List<Quantity>();
                List<Quantity> yshroudcoord = new List<Quantity>();

                // The four coordinate lists are read while holding the container's write lock,
                // which is released before any scaling or drawing.
                using (((Melmedex.Core.Commands.IWriteLockContainer)context).ContainerWriteLock(wbOperations.GetDataReference().Container))
                {
                    xhubcoord = (List<Quantity>)context.Project.GetProperty(wbOperations.GetDataReference(), "HubX");
                    yhubcoord = (List<Quantity>)context.Project.GetProperty(wbOperations.GetDataReference(), "HubY");
                    xshroudcoord = (List<Quantity>)context.Project.GetProperty(wbOperations.GetDataReference(), "ShrX");
                    yshroudcoord = (List<Quantity>)context.Project.GetProperty(wbOperations.GetDataReference(), "ShrY");
                }
                // scaling the geometry
                x1 = (h1 - 2 * dx) / (float)(xhubcoord[5].Value - xhubcoord[1].Value);
                // One scale factor is used for both axes so the shape is not distorted, and the
                // smaller fit is chosen. For example, a 400×230 panel with a hub x span of 0.05
                // and hubY[1] of 0.04 gives x1 = 330/0.05 = 6600 and x2 = 200/0.04 = 5000, so f =
                // 5000.
                x2 = (h2 - 2 * dy) / (float)yhubcoord[1].Value;

                if (x1 < x2)
                {
                    f = x1;
                }
                else
                {
                    f = x2;
                }
                // X-Y -> VisualCS
                for (int i = 0; i < 5; i++)
                {
                    // Points are measured from hub point 1 and y is flipped because screen y grows
                    // downward. With f = 5000, a hub point 0.02 right of the first one lands at x
                    // = 35 + 100 = 135, and a point level with hubY[1] lands at y = 15.
                    xout[i] = dx + f * (float)(xhubcoord[i + 1].Value - xhubcoord[1].Value);
                    yout[i] = dy + f * (float)(yhubcoord[1].Value - yhubcoord[i + 1].Value);
                }
                for (int i = 0; i < 5; i++)
                {
                    p1[i] = new PointF(xout[i], yout[i]);
                }
                for (int i = 0; i < 5; i++)
                {
                    // Shroud points use the same hub origin, so both curves share one frame.
                    xout[i] = dx + f * (float)(xshroudcoord[i + 1].Value - xhubcoord[1].Value);
                    yout[i] = dy + f * (float)(yhubcoord[1].Value - yshroudcoord[i + 1].Value);
                }
                for (int i = 0; i < 5; i++)
                {
                    p2[i] = new PointF(xout[i], yout[i]);
                }
                // Forming closed contour
                p3[0] = new PointF(p1[0].X, dy + f * (float)yhubcoord[1].Value);
                p3[1] = new PointF(p1[4].X, dy + f * (float)yhubcoord[1].Value);
                // plotting
                g.DrawCurve(pn1, p1);
                g.DrawCurve(pn1, p2);
                g.DrawLine(pn1, p1[0], p2[0]);
                g.DrawLine(pn1, p1[4], p2[4]);
                g.DrawLine(pn1, p3[0], p3[1]);
                // Drawing station 2
                g.DrawLine(pn2, p2[0].X + 5, p2[0].Y, p2[0].X + dx, p2[0].Y);
                // Drawing station 3
                g.DrawLine(pn2, p2[4].X, p2[4].Y - 5, p2[4].X, p2[4].Y - dx);

                // The station labels are placed next to the red ticks drawn just above: the
                // station 2 tick runs right from the first shroud point and the station 3 tick
                // runs up from the last shroud point.
                lblStation2.Visible = true;
                lblStation3.Visible = true;
                lblStation2.Location = new System.Drawing.Point((int)p2[0].X + 40, (int)p2[0].Y - 5);
                lblStation3.Location = new System.Drawing.Point((int)p2[4].X - 5, (int)p2[4].Y - 50);
                }
            }
            catch
            {
                // Any failure clears the panel to white and hides both station labels, so they do
                // not remain over an empty sketch.
                e.Graphics.Clear(Color.White);
                lblStation2.Visible = false;
                lblStation3.Visible = false;
            }
		}
	}
}
