/*
 * Fills the form's controls from the project's stored properties and redisplays them in SI or
 * imperial units. PopulateGUI reads the stored values under a container read lock and writes
 * SI-formatted text, radio states and list selections. If the stored unit flag is off, it then
 * calls useImperial under a second read lock, and finally ParameterOptions to enable or disable
 * inputs. radioSI_CheckedChanged writes the unit flag under a write lock and reruns useSI or
 * useImperial. The properties in this file are fetched through context.Project.GetProperty with
 * the data reference from wbOperations.GetDataReference().
 */
using System;
using Microsoft.Win32;
using System.Security;
using System.Security.Permissions;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Drawing2D;

// Turbo Librarys
using Melmedex.TurboSystem.VistaCommonTools;
using CommonTypes = Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes;
using Melmedex.Core;
using Melmedex.Core.Units;

namespace Melmedex.TurboSystem.RTDGUI
{
	/// <summary>
	/// Summary description for GUIForm.
	/// </summary>
	public partial class GUIForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Rewrites the unit-bearing input boxes, any result labels that already show text, and the
		/// unit and title labels in imperial units. It takes no lock itself: PopulateGUI calls it
		/// under a read lock and radioSI_CheckedChanged under a write lock. Each value is read as a
		/// Quantity and converted by unit string, then formatted with optional decimals. For
		/// example, a converted stagnation temperature of 80.33333 shows as "80.333" and 80.5 shows
		/// as "80.5", because "0.###" drops trailing zeros.
		/// </summary>
		private void useImperial()
		{
			// Holds each fetched Quantity only until it has been converted and written to its
			// control.
			Quantity tempQuant;

			tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "StagTemp");
			// The input boxes are converted on every call, unlike the result labels below, which
			// are converted only when already filled.
			txtStagTemp.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("F"));
			tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "StagPressure");
			txtStagPressure.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("psi"));
			tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "MassFlow");
			txtMassFlow.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("lb s^-1"));
			tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "CpUser");
			// Cp uses the five-place pattern, so a converted 0.241234 shows as "0.24123" rather
			// than the "0.241" the three-place pattern would give.
			txtCpUser.Text = String.Format("{0:0.#####}", tempQuant.GetConvertedValue("BTU lb^-1 F^-1"));
			tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "RUser");
			// R is converted with the same unit string as Cp, and its units label and title below
			// match Cp's.
			txtRUser.Text = String.Format("{0:0.#####}", tempQuant.GetConvertedValue("BTU lb^-1 F^-1"));
			tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "ImpellerThickness");
			txtImpellerThickness.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("in"));
			tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "ClearUser");
			txtClearUser.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("in"));

			// The degree sign is concatenated onto the letter, giving "°F". The same form is used
			// for each temperature unit and title in this method.
			lblStagTempUnits.Text = "°" + "F";
			lblStagPressureUnits.Text = "psi";
			lblMassFlowUnits.Text = "lb/s";
			lblCpUserUnits.Text = "btu/lb " + "°" + "F";
			lblRUserUnits.Text = "btu/lb " + "°" + "F";
			lblImpellerThicknessUnits.Text = "in";
			lblClearUserUnits.Text = "in";

			// A result label is converted only when it already shows text. A label that is still
			// empty stays empty, so switching units before any results appear fills in nothing.
			if(!lblT01.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "StagTemp");
				// Temperature results use two decimal places, one fewer than the StagTemp input
				// box.
				lblT01.Text = String.Format("{0:0.##}", tempQuant.GetConvertedValue("F"));
			}

			if(!lblP01.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "StagPressure");
				lblP01.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("psi"));
			}

			if(!lblMass.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "MassFlow");
				lblMass.Text = String.Format("{0:0.##}", tempQuant.GetConvertedValue("lb s^-1"));
			}

			if(!lblSpecHtUser.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "CpUser");
				lblSpecHtUser.Text = String.Format("{0:0.#####}", tempQuant.GetConvertedValue("BTU lb^-1 F^-1"));
			}

			if(!lblGasConstUser.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "RUser");
				lblGasConstUser.Text = String.Format("{0:0.#####}", tempQuant.GetConvertedValue("BTU lb^-1 F^-1"));
			}

			if(!lblImpThk.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "ImpellerThickness");
				// The impeller thickness result shows up to five decimals, while the input box
				// above shows three.
				lblImpThk.Text = String.Format("{0:0.#####}", tempQuant.GetConvertedValue("in"));
			}

			if(!lblPower.Text.Equals(""))
			{
				// Power has no input box here; it appears only as a result, converted to
				// horsepower.
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Power");
				lblPower.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("HP"));
			}

			if(!lblT3.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "T3");
				lblT3.Text = String.Format("{0:0.##}", tempQuant.GetConvertedValue("F"));
			}

			if(!lblT03.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "T03");
				lblT03.Text = String.Format("{0:0.##}", tempQuant.GetConvertedValue("F"));
			}

			if(!lblP3.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "P3");
				lblP3.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("psi"));
			}

			if(!lblP03.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "P03");
				lblP03.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("psi"));
			}

			if(!lblU2.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "U2");
				lblU2.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("ft s^-1"));
			}

			if(!lblV2.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "V2");
				lblV2.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("ft s^-1"));
			}

			if(!lblW2.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "W2");
				lblW2.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("ft s^-1"));
			}

			if(!lblVw2.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Vw2");
				lblVw2.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("ft s^-1"));
			}

			if(!lblVr2.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Vr2");
				lblVr2.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("ft s^-1"));
			}

			if(!lblU3.Text.Equals(""))
			{
				// Several labels read properties under different names: lblU3 reads U3shroud,
				// lblV3 reads V3rms, lblW3 reads W3shroud, and lblVw3 and lblVax3 read the rms
				// values. Renaming a control or a property needs both sides kept in step.
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "U3shroud");
				lblU3.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("ft s^-1"));
			}

			if(!lblV3.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "V3rms");
				lblV3.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("ft s^-1"));
			}

			if(!lblW3.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "W3shroud");
				lblW3.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("ft s^-1"));
			}

			if(!lblVw3.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Vw3rms");
				lblVw3.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("ft s^-1"));
			}

			if(!lblVax3.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Vax3rms");
				lblVax3.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("ft s^-1"));
			}

			if(!lblD2.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "D2");
				lblD2.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("in"));
			}

			if(!lblTipWidth.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "TipWidth");
				lblTipWidth.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("in"));
			}

			if(!lblD3hub.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "D3hub");
				lblD3hub.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("in"));
			}

			if(!lblD3shroud.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "D3shroud");
				lblD3shroud.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("in"));
			}

			if(!lblNozExitDiam.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "NozExitDiameter");
				lblNozExitDiam.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("in"));
			}

			if(!lblNozVlessRatio.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "NozVlessRatio");
				lblNozVlessRatio.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("in"));
			}

			if(!lblNozThtArea.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "NozThtArea");
				// Throat area is converted to square inches; its title below uses a superscript
				// two.
				lblNozThtArea.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("in^2"));
			}

			// Titles are set whether or not their value labels hold text, so column headings
			// switch units even when no results are shown.
			lblT01Title.Text = "T01 " + "(" + "°" + "F" + ")";
			lblP01Title.Text = "P01 (psi)";
			lblMassTitle.Text = "Mass (lb/s)";
			lblSpecHtUserTitle.Text = "Cp (" + "btu/lb " + "°" + "F" + ")";
			lblGasConstUserTitle.Text = "R (" + "btu/lb " + "°" + "F" + ")";
			lblImpThkTitle.Text = "Imp Thk (in)";
			lblPowerTitle.Text = "Pwr (hp)";
			lblT3Title.Text = "T3 " + "(" + "°" + "F" + ")";
			lblT03Title.Text = "T03 " + "(" + "°" + "F" + ")";
			lblP3Title.Text = "P3 (psi)";
			lblP03Title.Text = "P03 (psi)";
			lblU2Title.Text = "U2 (ft/s)";
			lblV2Title.Text = "V2 (ft/s)";
			lblW2Title.Text = "W2 (ft/s)";
			lblVw2Title.Text = "Vw2 (ft/s)";
			lblVr2Title.Text = "Vr2 (ft/s)";
			lblU3Title.Text = "U3 (ft/s)";
			lblV3Title.Text = "V3 (ft/s)";
			lblW3Title.Text = "W3 (ft/s)";
			lblVw3Title.Text = "Vw3 (ft/s)";
			lblVax3Title.Text = "Vax3 (ft/s)";
			lblD2Title.Text = "d2 (in)";
			lblTipWidthTitle.Text = "Tip Width (in)";
			lblD3hubTitle.Text = "d3hub (in)";
			lblD3shroudTitle.Text = "d3shr (in)";
			lblNozExitDiamTitle.Text = "Inner Dia (in)";
			lblNozVlessRatioTitle.Text = "Vless A/R (in)";
			lblNozThtAreaTitle.Text = "Tht Area (in" + "²" + ")";

			//Vista Tri specific (changes to the Gui Component names means changes here as well!)

			if(!vtlblU2.Text.Equals(""))
			{
				// The Vista Tri labels are converted only when they already show text, and use an
				// "=" prefix, three spaces and one decimal place. For example, 1234.56 ft/s
				// becomes "=   1234.6".
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "U2");
				vtlblU2.Text = "=" + "   " + String.Format("{0:0.#}", tempQuant.GetConvertedValue("ft s^-1"));
			}

			if(!vtlblV2.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "V2");
				vtlblV2.Text = "=" + "   " + String.Format("{0:0.#}", tempQuant.GetConvertedValue("ft s^-1"));
			}

			if(!vtlblW2.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "W2");
				vtlblW2.Text = "=" + "   " + String.Format("{0:0.#}", tempQuant.GetConvertedValue("ft s^-1"));
			}

			if(!vtlblVr2.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Vr2");
				vtlblVr2.Text = "=" + "   " + String.Format("{0:0.#}", tempQuant.GetConvertedValue("ft s^-1"));
			}

			if(!vtlblVw2.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Vw2");
				vtlblVw2.Text = "=" + "   " + String.Format("{0:0.#}", tempQuant.GetConvertedValue("ft s^-1"));
			}
			if(!vtlblU3.Text.Equals(""))
			{
				// These Vista Tri labels read the same shroud and rms properties as the lblU3,
				// lblV3, lblW3, lblVax3 and lblVw3 labels above.
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "U3shroud");
				vtlblU3.Text = "=" + "   " + String.Format("{0:0.#}", tempQuant.GetConvertedValue("ft s^-1"));
			}

			if(!vtlblV3.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "V3rms");
				vtlblV3.Text = "=" + "   " + String.Format("{0:0.#}", tempQuant.GetConvertedValue("ft s^-1"));
			}

			if(!vtlblW3.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "W3shroud");
				vtlblW3.Text = "=" + "   " + String.Format("{0:0.#}", tempQuant.GetConvertedValue("ft s^-1"));
			}
			
			if(!vtlblVax3.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Vax3rms");

				vtlblVax3.Text = "=" + "   " + String.Format("{0:0.#}", tempQuant.GetConvertedValue("ft s^-1"));
			}
			if(!vtlblVw3.Text.Equals(""))
			{
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Vw3rms");
				vtlblVw3.Text = "=" + "   " + String.Format("{0:0.#}", tempQuant.GetConvertedValue("ft s^-1"));
			}

			// The Vista Tri unit labels are set unconditionally, like the titles above.
			vtlblU2units.Text  = "ft/s";
			vtlblV2units.Text  = "ft/s";
			vtlblW2units.Text  = "ft/s";
			vtlblVr2units.Text = "ft/s";
			vtlblVw2units.Text = "ft/s";
			vtlblU3units.Text  = "ft/s";
			vtlblV3units.Text  = "ft/s";
			vtlblW3units.Text  = "ft/s";
			vtlblVax3units.Text = "ft/s";
			vtlblVw3units.Text = "ft/s";
		}

		/// <summary>
		/// A radio button raises CheckedChanged both when it becomes checked and when it is
		/// unchecked, so choosing the imperial button also lands here with radioSI.Checked false.
		/// The whole update runs under a write lock on the data reference's container.
		/// </summary>
		private void radioSI_CheckedChanged(object sender, System.EventArgs e)
		{
			using (context.ContainerWriteLock(wbOperations.GetDataReference().Container))
			{
				// Stores the new unit choice before any redisplay. The branch below then decides
				// from guiDataModel.SIunits, not from the radio button.
				context.Project.SetProperty(wbOperations.GetDataReference(), "SIunits", radioSI.Checked);

				// True shows values converted by useSI; false rewrites them through useImperial.
				// Both run while the write lock is still held.
				if(guiDataModel.SIunits)
				{
					useSI();
				}
				else
				{
					useImperial();
				}
			}
		}				

		/// <summary>
		/// Loads the form from the stored properties. Every unit-bearing box is first written in SI
		/// units (K, kPa, kg/s, rev/min, J/kg K, degrees, mm). After the lock is released, the unit
		/// radios are set, imperial conversion runs if needed, and ParameterOptions sets which
		/// inputs can be edited.
		/// </summary>
		internal void PopulateGUI()
		{
			Quantity tempQuant;
			using (context.ContainerReadLock(wbOperations.GetDataReference().Container))
			{
				// The window caption comes from the stored title string.
				Text = (String)context.Project.GetProperty(wbOperations.GetDataReference(), "VistaRTDTitle");
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "StagTemp");
				txtStagTemp.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("K"));
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "StagPressure");
				txtStagPressure.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("kPa"));
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "MassFlow");
				txtMassFlow.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("kg s^-1"));
				// Unitless values are stored as float and cast directly. A stored value of another
				// type makes the unboxing cast throw InvalidCastException.
				txtExpRatio.Text = String.Format("{0:0.###}", (float)context.Project.GetProperty(wbOperations.GetDataReference(), "ExpRatio"));
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Omega");
				txtOmega.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("rev min^-1"));
				txtSpeedRatio.Text = String.Format("{0:0.###}", (float)context.Project.GetProperty(wbOperations.GetDataReference(), "SpeedRatio"));
				txtEfficiency.Text = String.Format("{0:0.###}", (float)context.Project.GetProperty(wbOperations.GetDataReference(), "EtaUser"));
				txtAFR.Text = String.Format("{0:0.###}", (float)context.Project.GetProperty(wbOperations.GetDataReference(), "AFR"));
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "CpUser");
				txtCpUser.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("J kg^-1 K^-1"));
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "RUser");
				txtRUser.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("J kg^-1 K^-1"));
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Beta2User");
				txtBeta2User.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("degree"));
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Alpha2User");
				txtAlpha2User.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("degree"));
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Beta3User");
				txtBeta3User.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("degree"));
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "Alpha3User");
				txtAlpha3User.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("degree"));
				// Each pair of opposing radio buttons is set from one stored bool, one button from
				// the value and one from its negation, so exactly one of the pair ends up checked.
				radioUserEfficiency.Checked = (bool)(context.Project.GetProperty(wbOperations.GetDataReference(), "EtaUserOpt"));
				radioCorrelationEff.Checked = !((bool)context.Project.GetProperty(wbOperations.GetDataReference(), "EtaUserOpt"));
				// The stored integer is used directly as the list index.
				etaCorrelList.SelectedIndex = (int)context.Project.GetProperty(wbOperations.GetDataReference(), "EtaCorrel");
				txtEtaNozzle.Text = String.Format("{0:0.###}", (float)context.Project.GetProperty(wbOperations.GetDataReference(), "EtaNozzle"));
				radioAir.Checked = (bool)context.Project.GetProperty(wbOperations.GetDataReference(), "AirOpt");
				radioAFR.Checked = (bool)context.Project.GetProperty(wbOperations.GetDataReference(), "AFROpt");
				radioFixed.Checked = (bool)context.Project.GetProperty(wbOperations.GetDataReference(), "FixedOpt");
				chkZeroBetaInlet.Checked = (bool)context.Project.GetProperty(wbOperations.GetDataReference(), "ZeroBetaInlet");
				radioInletBeta.Checked = (bool)context.Project.GetProperty(wbOperations.GetDataReference(), "RelativeInlet");
				radioInletAlpha.Checked = !((bool)context.Project.GetProperty(wbOperations.GetDataReference(), "RelativeInlet"));
				radioExitBeta.Checked = (bool)context.Project.GetProperty(wbOperations.GetDataReference(), "RelativeExit");
				radioExitAlpha.Checked = !((bool)context.Project.GetProperty(wbOperations.GetDataReference(), "RelativeExit"));
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "ImpellerThickness");
				txtImpellerThickness.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("mm"));
				// The blade count is stored as int and shown with no decimals.
				txtImpellerNumber.Text = String.Format("{0:0}", (int)context.Project.GetProperty(wbOperations.GetDataReference(), "ImpellerNumber"));
				radioClearUser.Checked = (bool)(context.Project.GetProperty(wbOperations.GetDataReference(), "ClearUserOpt"));
				radioClearRatio.Checked = !radioClearUser.Checked;
				txtClearRatioUser.Text = String.Format("{0:0.###}", (float)context.Project.GetProperty(wbOperations.GetDataReference(), "ClearRatioUser"));
				tempQuant = (Quantity)context.Project.GetProperty(wbOperations.GetDataReference(), "ClearUser");
				txtClearUser.Text = String.Format("{0:0.###}", tempQuant.GetConvertedValue("mm"));
				// Only Machined selects index 1. Any other roughness value selects index 0.
				if ((CommonTypes.RoughnessType)context.Project.GetProperty(wbOperations.GetDataReference(), "SurfaceFinish") == CommonTypes.RoughnessType.Machined) roughList.SelectedIndex = 1;
				else roughList.SelectedIndex = 0;
				txtShroudRatio.Text = String.Format("{0:0.###}", (float)context.Project.GetProperty(wbOperations.GetDataReference(), "ShroudRatio"));
				txtHubRatio.Text = String.Format("{0:0.###}", (float)context.Project.GetProperty(wbOperations.GetDataReference(), "HubRatio"));
				radioLengthUser.Checked = (bool)(context.Project.GetProperty(wbOperations.GetDataReference(), "ImpellerLengthUserOpt"));
				radioLengthCorrel.Checked = !radioLengthUser.Checked;
				// The stored length is multiplied by 100 before display. For example, a stored
				// 0.045 shows as "4.5".
				txtImpellerLengthUser.Text = String.Format("{0:0.###}", (float)context.Project.GetProperty(wbOperations.GetDataReference(), "ImpellerLengthUser")*100);
				spanwiseDistributionList.SelectedIndex = (int)context.Project.GetProperty(wbOperations.GetDataReference(), "SpanwiseDistribution");
			}

			// These run after the read lock is released. Setting Checked to a different value
			// raises CheckedChanged for that button.
			radioImp.Checked = !guiDataModel.SIunits;
			radioSI.Checked = guiDataModel.SIunits;
			// In SI mode nothing more is needed, because the boxes already hold SI text. The
			// imperial path re-reads the properties under a fresh read lock and overwrites the SI
			// text.
			if(!guiDataModel.SIunits)
			{
				using (context.ContainerReadLock(wbOperations.GetDataReference().Container))
				{
					useImperial();
				}
			}
			// Runs after the values and radio states are loaded, so the enable rules start from
			// the loaded option states.
			ParameterOptions();

			tabControl1.Focus(); // Only Way to get Text Box Popup to Show
		}

        /// <summary>
        /// Disables inputs whose property is parameterized. Plain text boxes take the negated flag
        /// directly. For fields tied to options, each flag is first stored in a field and then the
        /// matching parameterless handler is called, so every flag must be assigned before its
        /// handler runs. No container lock is taken here.
        /// </summary>
        internal void ParameterOptions()
        {
            // Enabled is the inverse of the parameterized flag: a parameterized property leaves
            // its box read-only on the form.
            txtStagTemp.Enabled = !wbOperations.IsPropertyParameterized(context, wbOperations.GetDataReference(), "StagTemp"); ;
            txtStagPressure.Enabled = !wbOperations.IsPropertyParameterized(context, wbOperations.GetDataReference(), "StagPressure");
            txtMassFlow.Enabled = !wbOperations.IsPropertyParameterized(context, wbOperations.GetDataReference(), "MassFlow"); ;
            txtExpRatio.Enabled = !wbOperations.IsPropertyParameterized(context, wbOperations.GetDataReference(), "ExpRatio");
            txtOmega.Enabled = !wbOperations.IsPropertyParameterized(context, wbOperations.GetDataReference(), "Omega"); ;
            txtSpeedRatio.Enabled = !wbOperations.IsPropertyParameterized(context, wbOperations.GetDataReference(), "SpeedRatio"); ;
            txtEtaNozzle.Enabled = !wbOperations.IsPropertyParameterized(context, wbOperations.GetDataReference(), "EtaNozzle"); ;
            txtImpellerThickness.Enabled = !wbOperations.IsPropertyParameterized(context, wbOperations.GetDataReference(), "ImpellerThickness"); ;
            txtImpellerNumber.Enabled = !wbOperations.IsPropertyParameterized(context, wbOperations.GetDataReference(), "ImpellerNumber"); ;
            txtShroudRatio.Enabled = !wbOperations.IsPropertyParameterized(context, wbOperations.GetDataReference(), "ShroudRatio");
            txtHubRatio.Enabled = !wbOperations.IsPropertyParameterized(context, wbOperations.GetDataReference(), "HubRatio");

            alpha2Param = wbOperations.IsPropertyParameterized(context, wbOperations.GetDataReference(), "Alpha2User");
            // Runs only after alpha2Param has been updated just above; the same order holds for
            // each flag and handler pair below.
            radioInletAlpha_CheckedChanged();

            beta2Param = wbOperations.IsPropertyParameterized(context, wbOperations.GetDataReference(), "Beta2User");
            radioInletBeta_CheckedChanged();

            // Has no flag of its own and runs after both inlet handlers have been called.
            chkZeroBetaInlet_CheckedChanged();

            alpha3Param = wbOperations.IsPropertyParameterized(context, wbOperations.GetDataReference(), "Alpha3User");
            radioExitAlpha_CheckedChanged();

            beta3Param = wbOperations.IsPropertyParameterized(context, wbOperations.GetDataReference(), "Beta3User");
            radioExitBeta_CheckedChanged();

            // Both the R and Cp flags are stored before radioFixed_CheckedChanged runs, so that
            // one call sees both.
            rParam = wbOperations.IsPropertyParameterized(context, wbOperations.GetDataReference(), "RUser");
            cpParam = wbOperations.IsPropertyParameterized(context, wbOperations.GetDataReference(), "CpUser");
            radioFixed_CheckedChanged();

            afrParam = wbOperations.IsPropertyParameterized(context, wbOperations.GetDataReference(), "AFR");
            radioAFR_CheckedChanged();

            // The efficiency flag comes from EtaUser, while radioUserEfficiency was set from
            // EtaUserOpt in PopulateGUI.
            etaParam = wbOperations.IsPropertyParameterized(context, wbOperations.GetDataReference(), "EtaUser");
            radioUserEfficiency_CheckedChanged();

            lengthParam = wbOperations.IsPropertyParameterized(context, wbOperations.GetDataReference(), "ImpellerLengthUser"); ;
            radioLengthCorrel_CheckedChanged();

            // Both clearance flags are set before radioClearRatio_CheckedChanged runs, matching
            // the pair of clearance radio buttons loaded in PopulateGUI.
            clearRatioParam = wbOperations.IsPropertyParameterized(context, wbOperations.GetDataReference(), "ClearRatioUser"); ;
            clearParam = wbOperations.IsPropertyParameterized(context, wbOperations.GetDataReference(), "ClearUser"); ;
            radioClearRatio_CheckedChanged();
        }
    }
}
