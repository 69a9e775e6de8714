/*
 * Reads every input control on the form's two pages, checks each value, and writes it into the
 * project's data reference as a named property, holding the container's write lock for the whole
 * pass. Numeric text is parsed, range-checked and, for values with a physical dimension, wrapped
 * in a Quantity whose unit depends on guiDataModel.SIunits. Option radio buttons and list
 * selections are turned into enum values. Before each check the method records the page index in
 * tab and the control in entry, so the first bad value throws with both still pointing at it. Both
 * catch handlers show the message in lblErrorMsg, disable calculationBox and reveal btnOK, and
 * properties written before the failure are not undone.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;
using Melmedex.TurboSystem.VistaCommonTools; using Melmedex.Core.Commands; using Melmedex.Core.Units; 

namespace Melmedex.TurboSystem.RTDGUI
{
	/// <summary>
	/// Contains the GUI prompts/responses to allow user input into the RTD system.
	/// </summary>
	public partial class GUIForm : Form
	{
		// Copies data from the GUI into the datamodel.
		internal void PopulateDataModel()
		{
			// The write lock is taken on the container of the data reference. Because it sits in a
			// using block, it is released whenever the method leaves, including after an error is
			// caught below.
			using (((IWriteLockContainer)context).ContainerWriteLock(this.wbOperations.GetDataReference().Container))
			{
				// Each field follows the same order: set entry, TryParse, run range checks that
				// throw, build the value, then SetProperty. Keep that order when adding a field so
				// that entry names the right control when an error is raised.
				try
				{
					// quant is reused for every dimensional property. Each branch assigns it just
					// before its SetProperty, so the pairing must be kept to avoid writing a value
					// left over from an earlier field.
					Quantity quant;

					// The unit-system flag is written before any value whose unit depends on it.
					// The unit choices below read guiDataModel.SIunits rather than radioSI
					// directly.
					context.Project.SetProperty(wbOperations.GetDataReference(), "SIunits", radioSI.Checked);

					// Page 1:

					this.tab = 0;
					this.entry = txtStagTemp;
					double stagTemp;
					// NumberStyles.Float accepts surrounding whitespace, a leading sign, a decimal
					// point and an exponent such as "2.5e2", but not group separators. The null
					// provider means the current culture sets the symbols, so in a culture that
					// uses a comma for thousands "1,500" fails and raises the FormatException.
					if (!double.TryParse(txtStagTemp.Text, NumberStyles.Float, null, out stagTemp))
					{
						throw new FormatException("Invalid input for inlet stagnation temperature" + "\n\nPlease try again.");
					}
					// Zero is rejected along with negatives. A range failure throws a plain
					// Exception, which lands in the second catch and produces the same on-screen
					// result as a parse failure.
					if (stagTemp <= 0.0)
					{
						throw new Exception("Inlet stagnation temperature must be > 0" + "\n\nPlease try again.");
					}
					// The number is stored as typed, with a unit label attached, and no conversion
					// happens here. For example, 800 becomes 800 K in SI or 800 F otherwise.
					if (guiDataModel.SIunits)
					{
						quant = new Quantity(stagTemp, "K");
					}
					else
					{
						quant = new Quantity(stagTemp, "F");
					}
					context.Project.SetProperty(wbOperations.GetDataReference(), "StagTemp", quant);

					this.entry = this.txtStagPressure;
					double stagPress;
					if (!double.TryParse(txtStagPressure.Text, NumberStyles.Float, null, out stagPress))
					{
						throw new FormatException("Invalid input for inlet stagnation pressure" + "\n\nPlease try again.");
					}
					if (stagPress <= 0.0)
					{
						throw new Exception("Inlet stagnation pressure must be > 0" + "\n\nPlease try again.");
					}
					if (guiDataModel.SIunits)
					{
						quant = new Quantity(stagPress, "kPa");
					}
					else
					{
						quant = new Quantity(stagPress, "psi");
					}
					context.Project.SetProperty(wbOperations.GetDataReference(), "StagPressure", quant);

					this.entry = this.txtMassFlow;
					double massFlow;
					if (!double.TryParse(txtMassFlow.Text, NumberStyles.Float, null, out massFlow))
					{
						throw new FormatException("Invalid input for mass flow rate" + "\n\nPlease try again.");
					}
					if (massFlow <= 0.0)
					{
						throw new Exception("Mass flow rate must be > 0" + "\n\nPlease try again.");
					}
					// Mass flow follows the same pattern, with kg s^-1 or lb s^-1 as the unit.
					if (guiDataModel.SIunits)
					{
						quant = new Quantity(massFlow, "kg s^-1");
					}
					else
					{
						quant = new Quantity(massFlow, "lb s^-1");
					}
					context.Project.SetProperty(wbOperations.GetDataReference(), "MassFlow", quant);

					// The expansion ratio is dimensionless, so it is stored as a bare double
					// rather than a Quantity.
					this.entry = this.txtExpRatio;
					double expRatio;
					if (!double.TryParse(txtExpRatio.Text, NumberStyles.Float, null, out expRatio))
					{
						throw new FormatException("Invalid input for expansion ratio" + "\n\nPlease try again.");
					}
					if (expRatio <= 0.0)
					{
						throw new Exception("Expansion ratio must be > 0" + "\n\nPlease try again.");
					}
					context.Project.SetProperty(wbOperations.GetDataReference(), "ExpRatio", expRatio);

					this.entry = this.txtOmega;
					double omega;
					if (!double.TryParse(txtOmega.Text, NumberStyles.Float, null, out omega))
					{
						throw new FormatException("Invalid input for rotational speed" + "\n\nPlease try again.");
					}
					if (omega <= 0.0)
					{
						throw new Exception("Rotational speed must be > 0" + "\n\nPlease try again.");
					}
					// Rotational speed always uses rev min^-1, whichever unit system is selected.
					quant = new Quantity(omega, "rev min^-1");
					context.Project.SetProperty(wbOperations.GetDataReference(), "Omega", quant);

					this.entry = this.txtSpeedRatio;
					double speedRatio;
					if (!double.TryParse(txtSpeedRatio.Text, NumberStyles.Float, null, out speedRatio))
					{
						throw new FormatException("Invalid input for blade speed ratio" + "\n\nPlease try again.");
					}
					if (speedRatio <= 0.0)
					{
						throw new Exception("Blade speed ratio must be > 0" + "\n\nPlease try again.");
					}
					context.Project.SetProperty(wbOperations.GetDataReference(), "SpeedRatio", speedRatio);

					// This only records the efficiency mode. The stage and nozzle efficiencies
					// below are still parsed and validated when the correlation is chosen.
					if (radioUserEfficiency.Checked)
					{
						context.Project.SetProperty(wbOperations.GetDataReference(), "EtaOption", VistaRTDOptionTypes.EtaType.User);
					}
					else
					{
						context.Project.SetProperty(wbOperations.GetDataReference(), "EtaOption", VistaRTDOptionTypes.EtaType.Correlation);
					}

					// The list index maps to the enum by position: 0 is Suhrmann, 1 is Baines.
					// Reordering the list items changes which correlation is stored. A
					// SelectedIndex of -1 (nothing selected) falls to the default branch and
					// throws.
					switch (this.etaCorrelList.SelectedIndex)
					{
						case 0:
							context.Project.SetProperty(wbOperations.GetDataReference(), "CorrelationOption", VistaRTDOptionTypes.EtaCorrelType.Suhrmann);
							break;
						case 1:
							context.Project.SetProperty(wbOperations.GetDataReference(), "CorrelationOption", VistaRTDOptionTypes.EtaCorrelType.Baines);
							break;
						default:
							throw new ApplicationException("Unrecognised stage efficiency correlation." +
							                               "\n\nPlease check the selection and try again.");
					}

					this.entry = this.txtEfficiency;
					double etaStage;
					if (!double.TryParse(txtEfficiency.Text, NumberStyles.Float, null, out etaStage))
					{
						throw new FormatException("Invalid input for stage efficiency" + "\n\nPlease try again.");
					}
					if (etaStage <= 0.0)
					{
						throw new Exception("Stage efficiency must be > 0" + "\n\nPlease try again.");
					}
					// Efficiency must lie in (0, 1]. For example, 1.0 is accepted, while 0 and
					// 1.01 are rejected.
					if (etaStage > 1.0)
					{
						throw new Exception("Stage efficiency must not be > 1.0" + "\n\nPlease try again.");
					}
					context.Project.SetProperty(wbOperations.GetDataReference(), "EtaUser", etaStage);

					// The nozzle efficiency uses the same (0, 1] range as the stage efficiency.
					this.entry = this.txtEtaNozzle;
					double etaNozzle;
					if (!double.TryParse(txtEtaNozzle.Text, NumberStyles.Float, null, out etaNozzle))
					{
						throw new FormatException("Invalid input for nozzle efficiency" + "\n\nPlease try again.");
					}
					if (etaNozzle <= 0.0)
					{
						throw new Exception("Nozzle efficiency must be > 0" + "\n\nPlease try again.");
					}
					if (etaNozzle > 1.0)
					{
						throw new Exception("Nozzle efficiency must not be > 1.0" + "\n\nPlease try again.");
					}
					context.Project.SetProperty(wbOperations.GetDataReference(), "EtaNozzle", etaNozzle);

					// The three gas-property radios are tested by separate ifs placed between the
					// parse steps. If none is checked, GasProps is not written by this method. The
					// air/fuel ratio, specific heat and gas constant are all validated whatever
					// the choice.
					if (radioAir.Checked)
					{
						context.Project.SetProperty(wbOperations.GetDataReference(), "GasProps", VistaRTDOptionTypes.GasPropType.Air);
					}
					if (radioAFR.Checked)
					{
						context.Project.SetProperty(wbOperations.GetDataReference(), "GasProps", VistaRTDOptionTypes.GasPropType.AFR);
					}
					this.entry = this.txtAFR;
					double afr;
					if (!double.TryParse(txtAFR.Text, NumberStyles.Float, null, out afr))
					{
						throw new FormatException("Invalid input for air/fuel ratio" + "\n\nPlease try again.");
					}
					if (afr <= 0)
					{
						throw new Exception("Air/fuel ratio must be > 0" + "\n\nPlease try again.");
					}
					context.Project.SetProperty(wbOperations.GetDataReference(), "AFR", afr);

					if (radioFixed.Checked)
					{
						context.Project.SetProperty(wbOperations.GetDataReference(), "GasProps", VistaRTDOptionTypes.GasPropType.Fixed);
					}
					this.entry = this.txtCpUser;
					double specificHeat;
					if (!double.TryParse(txtCpUser.Text, NumberStyles.Float, null, out specificHeat))
					{
						throw new FormatException("Invalid input for specific heat" + "\n\nPlease try again.");
					}
					if (specificHeat <= 0)
					{
						throw new Exception("Specific heat must be > 0" + "\n\nPlease try again.");
					}
					// Specific heat is labelled J kg^-1 K^-1 in SI or BTU lb^-1 F^-1 otherwise.
					if (guiDataModel.SIunits)
					{
						quant = new Quantity(specificHeat, "J kg^-1 K^-1");
					}
					else
					{
						quant = new Quantity(specificHeat, "BTU lb^-1 F^-1");
					}
					context.Project.SetProperty(wbOperations.GetDataReference(), "CpUser", quant);

					this.entry = this.txtRUser;
					double gasConstant;
					if (!double.TryParse(txtRUser.Text, NumberStyles.Float, null, out gasConstant))
					{
						throw new FormatException("Invalid input for gas constant" + "\n\nPlease try again.");
					}
					if (gasConstant <= 0)
					{
						throw new Exception("Gas constant must be > 0" + "\n\nPlease try again.");
					}
					// The gas constant takes the same two unit strings as the specific heat above.
					if (guiDataModel.SIunits)
					{
						quant = new Quantity(gasConstant, "J kg^-1 K^-1");
					}
					else
					{
						quant = new Quantity(gasConstant, "BTU lb^-1 F^-1");
					}
					context.Project.SetProperty(wbOperations.GetDataReference(), "RUser", quant);

					// The checkbox state is stored directly as a boolean.
					context.Project.SetProperty(wbOperations.GetDataReference(), "ZeroBetaInlet", chkZeroBetaInlet.Checked);

					// This only records which inlet angle is used. Both inlet angles below are
					// parsed and validated regardless of the option.
					if (radioInletBeta.Checked)
					{
						context.Project.SetProperty(wbOperations.GetDataReference(), "InletOption", VistaRTDOptionTypes.InletAngleType.Relative);
					}
					else
					{
						context.Project.SetProperty(wbOperations.GetDataReference(), "InletOption", VistaRTDOptionTypes.InletAngleType.Absolute);
					}

					this.entry = this.txtBeta2User;
					double beta2User;
					if (!double.TryParse(txtBeta2User.Text, NumberStyles.Float, null, out beta2User))
					{
						throw new FormatException("Invalid input for relative inlet flow angle" + "\n\nPlease try again.");
					}
					// Angles must lie strictly inside (-90, 90) degrees, so -90 and 90 both throw
					// while 89.9 passes. The value is stored as a degree Quantity with no
					// unit-system switching.
					if (beta2User <= -90.0)
					{
						throw new Exception("Relative inlet flow angle must be > -90.0 degrees" + "\n\nPlease try again.");
					}
					if (beta2User >= 90.0)
					{
						throw new Exception("Relative inlet flow angle must be < 90.0 degrees" + "\n\nPlease try again.");
					}
					quant = new Quantity(beta2User, "degree");
					context.Project.SetProperty(wbOperations.GetDataReference(), "Beta2User", quant);

					this.entry = this.txtAlpha2User;
					double alpha2User;
					if (!double.TryParse(txtAlpha2User.Text, NumberStyles.Float, null, out alpha2User))
					{
						throw new FormatException("Invalid input for absolute inlet flow angle" + "\n\nPlease try again.");
					}
					if (alpha2User <= -90.0)
					{
						throw new Exception("Absolute inlet flow angle must be > -90.0 degrees" + "\n\nPlease try again.");
					}
					if (alpha2User >= 90.0)
					{
						throw new Exception("Absolute inlet flow angle must be < 90.0 degrees" + "\n\nPlease try again.");
					}
					quant = new Quantity(alpha2User, "degree");
					context.Project.SetProperty(wbOperations.GetDataReference(), "Alpha2User", quant);

					// As on the inlet side, both exit angles are validated whatever the exit
					// option says.
					if (radioExitBeta.Checked)
					{
						context.Project.SetProperty(wbOperations.GetDataReference(), "ExitOption", VistaRTDOptionTypes.ExitAngleType.Relative);
					}
					else
					{
						context.Project.SetProperty(wbOperations.GetDataReference(), "ExitOption", VistaRTDOptionTypes.ExitAngleType.Absolute);
					}

					this.entry = this.txtBeta3User;
					double beta3User;
					if (!double.TryParse(txtBeta3User.Text, NumberStyles.Float, null, out beta3User))
					{
						throw new FormatException("Invalid input for relative exit flow angle" + "\n\nPlease try again.");
					}
					if (beta3User <= -90.0)
					{
						throw new Exception("Relative exit flow angle must be > -90.0 degrees" + "\n\nPlease try again.");
					}
					if (beta3User >= 90.0)
					{
						throw new Exception("Relative exit flow angle must be < 90.0 degrees" + "\n\nPlease try again.");
					}
					quant = new Quantity(beta3User, "degree");
					context.Project.SetProperty(wbOperations.GetDataReference(), "Beta3User", quant);

					this.entry = this.txtAlpha3User;
					double alpha3User;
					if (!double.TryParse(txtAlpha3User.Text, NumberStyles.Float, null, out alpha3User))
					{
						throw new FormatException("Invalid input for absolute exit flow angle" + "\n\nPlease try again.");
					}
					if (alpha3User <= -90.0)
					{
						throw new Exception("Absolute exit flow angle must be > -90.0 degrees" + "\n\nPlease try again.");
					}
					if (alpha3User >= 90.0)
					{
						throw new Exception("Absolute exit flow angle must be < 90.0 degrees" + "\n\nPlease try again.");
					}
					quant = new Quantity(alpha3User, "degree");
					context.Project.SetProperty(wbOperations.GetDataReference(), "Alpha3User", quant);

					// Page 2:

					this.tab = 1;
					// From here on, errors are tagged with page index 1, so tab tells which page
					// holds the control named by entry.
					this.entry = this.txtImpellerThickness;
					double impellerThickness;
					if (!double.TryParse(txtImpellerThickness.Text, NumberStyles.Float, null, out impellerThickness))
					{
						throw new FormatException("Invalid input for mean impeller thickness at exit" + "\n\nPlease check try again.");
					}
					if (impellerThickness <= 0.0)
					{
						throw new Exception("Mean impeller thickness at exit must be > 0.0" + "\n\nPlease try again.");
					}
					// Thickness is labelled mm in SI or in otherwise, with no scaling applied.
					if (guiDataModel.SIunits)
					{
						quant = new Quantity(impellerThickness, "mm");
					}
					else
					{
						quant = new Quantity(impellerThickness, "in");
					}
					context.Project.SetProperty(wbOperations.GetDataReference(), "ImpellerThickness", quant);

					this.entry = this.txtImpellerNumber;
					int impellerNumber;
					// Plain int.TryParse uses integer style with the current culture, so "12.0" or
					// "12 vanes" fails as a format error.
					if (!int.TryParse(txtImpellerNumber.Text, out impellerNumber))
					{
						throw new FormatException("Invalid input for number of impeller vanes" + "\n\nPlease try again.");
					}
					// At least two vanes are required: 1 and below are rejected, and 2 is
					// accepted.
					if (impellerNumber <= 1)
					{
						throw new Exception("Number of impeller vanes must be > 1" + "\n\nPlease try again.");
					}
					context.Project.SetProperty(wbOperations.GetDataReference(), "ImpellerNumber", impellerNumber);

					// Both the clearance ratio and the absolute clearance are read and validated
					// whichever clearance option is set.
					if (radioClearUser.Checked)
					{
						context.Project.SetProperty(wbOperations.GetDataReference(), "ClearanceOption", VistaCommonTypes.ClearanceType.User);
					}
					else
					{
						context.Project.SetProperty(wbOperations.GetDataReference(), "ClearanceOption", VistaCommonTypes.ClearanceType.Ratio);
					}
					this.entry = this.txtClearRatioUser;
					double userClearRatio;
					if (!double.TryParse(txtClearRatioUser.Text, NumberStyles.Float, null, out userClearRatio))
					{
						throw new FormatException("Invalid input for axial tip clearance ratio" +
						                          "\n\nPlease check the value and try again.");
					}
					// Zero clearance is allowed, and a ratio of exactly 1.0 fails the upper
					// check.
					if (userClearRatio < 0.0)
					{
						throw new Exception("Axial tip clearance ratio must be >= 0" +
						                    "\n\nPlease check the value and try again.");
					}
					if (userClearRatio >= 1.0)
					{
						throw new Exception("Axial tip clearance must be < 1" +
						                    "\n\nPlease check the value and try again.");
					}
					context.Project.SetProperty(wbOperations.GetDataReference(), "ClearRatioUser", userClearRatio);

					// The absolute clearance has only a lower bound, so 0 is accepted and no
					// maximum is enforced.
					this.entry = this.txtClearUser;
					double userClear;
					if (!double.TryParse(txtClearUser.Text, NumberStyles.Float, null, out userClear))
					{
						throw new FormatException("Invalid input for axial tip clearance" +
						                          "\n\nPlease check the value and try again.");
					}
					if (userClear < 0.0)
					{
						throw new Exception("Axial tip clearance must be >= 0" +
						                    "\n\nPlease check the value and try again.");
					}

					// Clearance uses mm in SI or in otherwise, matching the impeller thickness.
					if (guiDataModel.SIunits)
					{
						quant = new Quantity(userClear, "mm");
					}
					else
					{
						quant = new Quantity(userClear, "in");
					}
					context.Project.SetProperty(wbOperations.GetDataReference(), "ClearUser", quant);

					// Position 0 maps to Cast and 1 to Machined, as PopulateGUI reads them, so the list order must match these
					// cases.
					switch (this.roughList.SelectedIndex)
					{
						case 0:
							context.Project.SetProperty(wbOperations.GetDataReference(), "SurfaceFinish", VistaCommonTypes.RoughnessType.Cast);
							break;
						case 1:
							context.Project.SetProperty(wbOperations.GetDataReference(), "SurfaceFinish", VistaCommonTypes.RoughnessType.Machined);
							break;
						default:
							throw new ApplicationException("Unknown vane roughness type.\n\nPlease check the selection and try again.");
					}

					this.entry = this.txtShroudRatio;
					double shroudRatio;
					if (!double.TryParse(txtShroudRatio.Text, NumberStyles.Float, null, out shroudRatio))
					{
						throw new FormatException("Invalid input for shroud exit/inlet radius ratio" + "\n\nPlease try again.");
					}
					// The shroud ratio only has to be positive, with no upper bound checked. The
					// hub ratio below follows the same rule.
					if (shroudRatio <= 0.0)
					{
						throw new Exception("Shroud exit/inlet radius ratio must be > 0.0" + "\n\nPlease try again.");
					}
					context.Project.SetProperty(wbOperations.GetDataReference(), "ShroudRatio", shroudRatio);

					this.entry = this.txtHubRatio;
					double hubRatio;
					if (!double.TryParse(txtHubRatio.Text, NumberStyles.Float, null, out hubRatio))
					{
						throw new FormatException("Invalid input for hub exit/inlet radius ratio" + "\n\nPlease try again.");
					}
					if (hubRatio <= 0.0)
					{
						throw new Exception("Hub exit/inlet radius ratio must be > 0.0" + "\n\nPlease try again.");
					}
					context.Project.SetProperty(wbOperations.GetDataReference(), "HubRatio", hubRatio);

					// The length option only picks the mode. The percentage below is validated in
					// either mode.
					if (radioLengthUser.Checked)
					{
						context.Project.SetProperty(wbOperations.GetDataReference(), "ImpellerLengthOption", VistaCommonTypes.ImpellerLengthType.User);
					}
					else
					{
						context.Project.SetProperty(wbOperations.GetDataReference(), "ImpellerLengthOption", VistaCommonTypes.ImpellerLengthType.Automatic);
					}

					this.entry = this.txtImpellerLengthUser;
					double impellerLengthUser;
					if (!double.TryParse(txtImpellerLengthUser.Text, NumberStyles.Float, null, out impellerLengthUser))
					{
						throw new FormatException("Invalid input for impeller length %" + "\n\nPlease try again.");
					}
					// The percentage must exceed 5, so 5 is rejected and 5.1 passes.
					if (impellerLengthUser <= 5.0)
					{
						throw new Exception("Impeller length % must be > 5%" + "\n\nPlease try again.");
					}
					// The model holds a fraction rather than a percent. For example, an entry of
					// 25 is stored as 0.25 and 5.1 as 0.051.
					context.Project.SetProperty(wbOperations.GetDataReference(), "ImpellerLengthUser", (impellerLengthUser / 100.0));

					// Position 0 maps to General and 1 to Radial; with nothing selected
					// (-1) this throws.
					switch (this.spanwiseDistributionList.SelectedIndex)
					{
						case 0:
							context.Project.SetProperty(wbOperations.GetDataReference(), "SpanwiseDistributionOption", VistaRTDOptionTypes.SpanwiseDistributionType.General);
							break;
						case 1:
							context.Project.SetProperty(wbOperations.GetDataReference(), "SpanwiseDistributionOption", VistaRTDOptionTypes.SpanwiseDistributionType.Radial);
							break;
						default:
							throw new ApplicationException("Unrecognised spanwise distribution type." +
							                               "\n\nPlease check the selection and try again.");
					}
				}
				catch (FormatException e)
				{
					// Parse failures from any field arrive here. There is no return, but nothing
					// follows the try statement, so the method ends just the same and entry and
					// tab still identify the failing control.
					this.calculationBox.Enabled = false;
					this.lblErrorMsg.Text = e.Message.ToString();
					this.btnOK.Visible = true;
				}
				catch (Exception e)
				{
					// This catches the range-check Exceptions, the ApplicationExceptions from the
					// list switches, and anything thrown by SetProperty or the Quantity
					// constructor, with the same handling as the parse case.
					this.calculationBox.Enabled = false;
					this.lblErrorMsg.Text = e.Message.ToString();
					this.btnOK.Visible = true;
					// This return is the last statement reached either way. Leaving the method
					// disposes the using block and releases the write lock.
					return;
				}
			}
		}
	}
}
