/*
 * Copies every input on the compressor design form into the project data model. Each text box is
 * parsed to a number, range-checked and written as a named property on the object returned by
 * wbOperations.GetDataReference(). The pass runs inside a container write lock and walks the main
 * tab, the gas properties tab and the geometry tab in a fixed order. Before each input is read,
 * the fields tab, tabCp and entry are pointed at its tab, Cp sub-tab and control, so after a
 * failure they name where it happened. The first invalid input throws and ends the pass; the error
 * appears in lblErrorMsg, the calculation box is disabled, the OK button is shown, and properties
 * already written keep their new values.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Melmedex.Core.Commands;
using Melmedex.Core.Units;
using System.Globalization;
using System.Threading;
using System.ComponentModel.Design;
using System.Runtime.Remoting;

namespace Melmedex.TurboSystem.CCDGUI
{
    public partial class GUIForm : System.Windows.Forms.Form
    {
		/// <summary>
		/// Stores the inputs in the order they appear below and returns nothing, so a caller can
		/// see success or failure only through the data model and the error controls. Every text
		/// box is parsed whatever radio button or list option is active. An unparsable or
		/// out-of-range value in a field the current options do not use therefore still stops the
		/// pass at that field.
		/// </summary>
		internal void PopulateDataModel() {
            // Update Data Model
            using (((IWriteLockContainer)context).ContainerWriteLock(wbOperations.GetDataReference().Container)) {
                // Both catch blocks sit inside the using block, so an exception is handled while
                // the write lock is still held, and the lock object is disposed when the using
                // block then ends. Nothing is rolled back on failure. For example, if the mass
                // flow check throws, the SIunits and PressureRatio values written just before it
                // stay in the model.
                try {
                    // Output Intent Properties
                    context.Project.SetProperty(wbOperations.GetDataReference(), "SIunits", radioSI.Checked);

                    // Main Tab Settings
                    {
                        // Update Data Model
                        tab = 0;
						// Pressure Ratio
						entry = txtPressureRatio;
						double pressureRatio;
						// Every numeric field follows the same steps: set entry, parse with
						// NumberStyles.Float in the current thread culture, check the range, then
						// write. Float accepts surrounding white space, a leading sign, a decimal
						// separator and an exponent, but no group separators. Under a German
						// culture "2,5" parses as 2.5, while under en-US "1,000" fails and raises
						// the FormatException below.
						if (!double.TryParse(txtPressureRatio.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out pressureRatio)) {
							throw new FormatException("Invalid input for overall pressure ratio\n\nPlease check the value and try again.");
						}
						// Zero is rejected along with negative ratios. Only the sign is checked,
						// so a ratio of 0.5 passes and is stored.
						if (pressureRatio <= 0) {
							throw new Exception("Overall pressure ratio must be > 0\n\nPlease check the value and try again.");
						}
                        // The pressure ratio is stored as a plain double with no unit, unlike mass
                        // flow and the other dimensional inputs that follow.
                        context.Project.SetProperty(wbOperations.GetDataReference(), "PressureRatio", pressureRatio);

						// Mass Flow
						entry = txtMassFlow;
						double massFlow;
						if (!double.TryParse(txtMassFlow.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out massFlow)) {
							throw new FormatException("Invalid input for mass flow\n\nPlease check the value and try again.");
						}
						if (massFlow <= 0) {
							throw new Exception("Mass flow must be > 0\n\nPlease check the value and try again.");
						}
						// The unit string comes from guiDataModel.SIunits, not from the radio
						// button read at the top of the method. The number itself is never
						// converted: a typed 2.5 becomes 2.5 kg/s when the flag is true and 2.5
						// lb/s when it is false.
						var quantityMassFlow = new Quantity(massFlow, (this.guiDataModel.SIunits) ? "kg s^-1" : "lb s^-1");
                        context.Project.SetProperty(wbOperations.GetDataReference(), "MassFlow", quantityMassFlow);

						// Rotational Speed
						entry = txtOmega;
						double omega;
						if (!double.TryParse(txtOmega.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out omega)) {
							throw new FormatException("Invalid input for rotational speed\n\nPlease check the value and try again.");
						}
						if (omega <= 0) {
							throw new Exception("Rotational speed must be > 0\n\nPlease check the value and try again.");
						}
						// Rotational speed is tagged rev min^-1 in both unit systems, so the text
						// box is read as revolutions per minute whichever system is active.
						var quantityOmega = new Quantity(omega, "rev min^-1");
                        context.Project.SetProperty(wbOperations.GetDataReference(), "Omega", quantityOmega);

						// Stagnation Temperature
						entry = txtStagTemp;
						double stagTemp;
						if (!double.TryParse(txtStagTemp.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out stagTemp)) {
							throw new FormatException("Invalid input for inlet stagnation temperature\n\nPlease check the value and try again.");
						}
						// Temperature is the first input whose lower bound depends on the unit
						// system. The check and the write are therefore split into two branches,
						// each building its own Quantity.
						if (this.guiDataModel.SIunits) {
							if (stagTemp <= 0) {
								throw new Exception("Inlet stagnation temperature must be > 0 K\n\nPlease check the value and try again.");
							}
							var quantityStagTemp_SI = new Quantity(stagTemp, "K");
							context.Project.SetProperty(wbOperations.GetDataReference(), "StagTemp", quantityStagTemp_SI);
						} else {
							// -459.67 F is absolute zero on the Fahrenheit scale and matches the 0
							// K bound in the SI branch. An entry of -460 is rejected, while 59 is
							// accepted and stored in F.
							if (stagTemp <= -459.67) {
								throw new Exception("Inlet stagnation temperature must be > -459.67 F\n\nPlease check the value and try again.");
							}
							var quantityStagTemp_USC = new Quantity(stagTemp, "F");
							context.Project.SetProperty(wbOperations.GetDataReference(), "StagTemp", quantityStagTemp_USC);
						}

						// Stagnation Pressure
						entry = txtStagPressure;
						double stagPressure;
						if (!double.TryParse(txtStagPressure.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out stagPressure)) {
							throw new FormatException("Invalid input for inlet stagnation pressure\n\nPlease check the value and try again.");
						}
						if (stagPressure <= 0) {
							throw new Exception("Inlet stagnation pressure must be > 0\n\nPlease check the value and try again.");
						}
						// Stagnation pressure uses Pa in SI mode and psi otherwise, the same pair
						// used later for critical pressure.
						var quantityStagPressure = new Quantity(stagPressure, (this.guiDataModel.SIunits) ? "Pa" : "psi");
                        context.Project.SetProperty(wbOperations.GetDataReference(), "StagPressure", quantityStagPressure);

						// Preswirl Settings
                        switch (preswirlList.SelectedIndex) {
                            // SelectedIndex is -1 when nothing is selected. That value and any
                            // index above 3 fall to the default branch, which stores the same
                            // constant type as index 0. A selection is stored as chosen only while
                            // the list order matches these four cases. entry is not updated for
                            // list selections.
                            case 0:
                                context.Project.SetProperty(wbOperations.GetDataReference(), "PreswirlOption", Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.PreswirlType.constant);
                                break;

                            case 1:
                                context.Project.SetProperty(wbOperations.GetDataReference(), "PreswirlOption", Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.PreswirlType.free);
                                break;

                            case 2:
                                context.Project.SetProperty(wbOperations.GetDataReference(), "PreswirlOption", Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.PreswirlType.forced);
                                break;

                            case 3:
                                context.Project.SetProperty(wbOperations.GetDataReference(), "PreswirlOption", Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.PreswirlType.linear);
                                break;

                            default:
                                context.Project.SetProperty(wbOperations.GetDataReference(), "PreswirlOption", Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.PreswirlType.constant);
                                break;
                        }

						// Swirl Ratio
						entry = txtVwRatioUser;
						double swirl;
						if (!double.TryParse(txtVwRatioUser.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out swirl)) {
							throw new FormatException("Invalid input for inlet gas angle Vw ratio\n\nPlease check the value and try again.");
						}
                        // The swirl ratio has no range check, so negative and zero values are
                        // stored as typed. Only a parse failure stops the pass here.
                        context.Project.SetProperty(wbOperations.GetDataReference(), "VwRatioUser", swirl);

						// Meridional Velocity Gradient
						entry = txtMerVelGrad;
						double merVelGrad;
						if (!double.TryParse(txtMerVelGrad.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out merVelGrad)) {
							throw new FormatException("Invalid input for meridional velocity gradient\n\nPlease check the value and try again.");
						}
						// Zero is rejected as well as negative gradients, the same positive-only
						// rule used for the relative velocity ratio next.
						if (merVelGrad <= 0) {
							throw new Exception("Meridional velocity gradient must be > 0\n\nPlease check the value and try again.");
						}
                        context.Project.SetProperty(wbOperations.GetDataReference(), "MerVelGrad", merVelGrad);

						// Relative Velocity Ratio
						entry = txtRelVelRatio;
						double relVelRatio;
						if (!double.TryParse(txtRelVelRatio.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out relVelRatio)) {
							throw new FormatException("Invalid input for relative velocity ratio\n\nPlease check the value and try again.");
						}
						if (relVelRatio <= 0) {
							throw new Exception("Relative velocity ratio must be > 0\n\nPlease check the value and try again.");
						}
                        context.Project.SetProperty(wbOperations.GetDataReference(), "RelVelRatio", relVelRatio);
						
						// Incidence at shroud
						entry = txtIncShrUser;
						double incidence;
						if (!double.TryParse(txtIncShrUser.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out incidence)) {
							throw new FormatException("Invalid input for incidence at shroud\n\nPlease check the value and try again.");
						}
						// Shroud incidence must lie strictly between -90 and 90, so both 90 and
						// -90 are rejected while 89.9 is stored as 89.9 degrees. Degrees are used
						// in both unit systems.
						if (incidence >= 90) {
							throw new Exception("Incidence at shroud must be < 90\n\nPlease check the value and try again.");
						}
						if (incidence <= -90) {
							throw new Exception("Incidence at shroud must be > -90\n\nPlease check the value and try again.");
						}
						var quantityIncidence = new Quantity(incidence, "degree");
                        context.Project.SetProperty(wbOperations.GetDataReference(), "IncShrUser", quantityIncidence);

						// Efficiency Options
						if (radioEtaCorrel.Checked) {
                            // The efficiency option is a two-way choice: correlation when
                            // radioEtaCorrel is checked, the user-value type otherwise. The
                            // correlation list and the user efficiency text boxes below are read
                            // and validated in either case.
                            context.Project.SetProperty(wbOperations.GetDataReference(), "EfficiencyOption", Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.EtaType.Correlation);
						} else {
                            context.Project.SetProperty(wbOperations.GetDataReference(), "EfficiencyOption", Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.EtaType.User);
						}

						// Efficiency Correlation
						switch (etaCorrelList.SelectedIndex) {
							// Unlike the preswirl list, an unmatched index here, including -1 for
							// no selection, throws an ApplicationException. The general Exception
							// handler catches it, so its message reaches lblErrorMsg like a range
							// error. At that moment entry still points at txtIncShrUser, because
							// list selections do not update it.
							case 0:
								context.Project.SetProperty(wbOperations.GetDataReference(), "CorrelationOption", Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.EtaCorrelType.CaseyRobinson);
								break;

							case 1:
								context.Project.SetProperty(wbOperations.GetDataReference(), "CorrelationOption", Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.EtaCorrelType.CaseyMarty);
								break;

							case 2:
								context.Project.SetProperty(wbOperations.GetDataReference(), "CorrelationOption", Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.EtaCorrelType.Rodgers);
								break;

							default:
								throw new ApplicationException("Unrecognised stage efficiency correlation.\n\nPlease check the selection and try again.");
						}

						// Stage Rotor Incidence Loss Breakdown Buttons
						context.Project.SetProperty(wbOperations.GetDataReference(), "ReCorrectOpt", chkReCorrect.Checked);
						// Both loss-breakdown check boxes are stored as plain booleans, whatever
						// efficiency option was stored above.
						context.Project.SetProperty(wbOperations.GetDataReference(), "TipCorrectOpt", chkTipCorrect.Checked);

						// User Stage Isentropic Efficiency
						entry = txtEtaIsenUser;
						// Isentropic efficiency must lie strictly between 0 and 1, so it is
						// entered as a fraction. A value of 0.85 is accepted, while 85 or exactly
						// 1 is rejected.
						double etaIsen;
						if (!double.TryParse(txtEtaIsenUser.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out etaIsen)) {
							throw new FormatException("Invalid input for stage isentropic efficiency\n\nPlease check the value and try again.");
						}
						if (etaIsen <= 0) {
							throw new Exception("Stage isentropic efficiency must be > 0\n\nPlease check the value and try again.");
						}
						if (etaIsen >= 1) {
							throw new Exception("Stage isentropic efficiency must be < 1\n\nPlease check the value and try again.");
						}
                        context.Project.SetProperty(wbOperations.GetDataReference(), "EtaIsenUser", etaIsen);

						// Efficiency Buttons
						if (radioEtaPoly.Checked) {                            
							// Only the polytropic radio button is tested. Any other state,
							// including neither button checked, stores the isentropic type.
							context.Project.SetProperty(wbOperations.GetDataReference(), "UserEfficiencyOption", Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.EtaUserType.Polytropic);
						} else {
							context.Project.SetProperty(wbOperations.GetDataReference(), "UserEfficiencyOption", Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.EtaUserType.Isentropic);
						}

						// User Stage Polytropic Efficiency
						entry = txtEtaPolyUser;
						// Same open interval (0, 1) as the isentropic value above. It is validated
						// even when the isentropic type was just stored.
						double etaPoly;
						if (!double.TryParse(txtEtaPolyUser.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out etaPoly)) {
							throw new FormatException("Invalid input for stage polytropic efficiency\n\nPlease check the value and try again.");
						}
						if (etaPoly <= 0) {
							throw new Exception("Stage polytropic efficiency must be > 0\n\nPlease check the value and try again.");
						}
						if (etaPoly >= 1) {
							throw new Exception("Stage polytropic efficiency must be < 1\n\nPlease check the value and try again.");
						}
                        context.Project.SetProperty(wbOperations.GetDataReference(), "EtaPolyUser", etaPoly);

						// Impeller Efficiency Buttons
						if (radioEtaIsenImpUser.Checked) {
                            // Impeller efficiency is either user-given or linked to the stage
                            // value. txtEtaIsenImpUser is still parsed and range-checked below
                            // when the link option is stored.
                            context.Project.SetProperty(wbOperations.GetDataReference(), "ImpellerEfficiencyOption", Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.EtaImpType.User);
						} else {
							context.Project.SetProperty(wbOperations.GetDataReference(), "ImpellerEfficiencyOption", Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.EtaImpType.LinkToStage);
						}

						// Impeller Isentropic Efficiency
						entry = txtEtaIsenImpUser;
						// Same open interval (0, 1) as the two stage efficiencies. 0.9 passes; 0
						// and 1 fail.
						double etaIsenImp;
						if (!double.TryParse(txtEtaIsenImpUser.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out etaIsenImp)) {
							throw new FormatException("Invalid input for impeller isentropic efficiency\n\nPlease check the value and try again.");
						}
						if (etaIsenImp <= 0) {
							throw new Exception("Impeller isentropic efficiency must be > 0\n\nPlease check the value and try again.");
						}
						if (etaIsenImp >= 1) {
							throw new Exception("Impeller isentropic efficiency must be < 1\n\nPlease check the value and try again.");
						}
                        context.Project.SetProperty(wbOperations.GetDataReference(), "EtaIsenImpUser", etaIsenImp);

						// Power Input Factor Buttons
						if (radioPIFUser.Checked) {
                            // User power input factor when radioPIFUser is checked, correlation in
                            // every other case. The user value below is validated either way.
                            context.Project.SetProperty(wbOperations.GetDataReference(), "PIFOption", Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.PIFType.User);
						} else {
							context.Project.SetProperty(wbOperations.GetDataReference(), "PIFOption", Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.PIFType.Correlation);
						}

						// User Power Input Factor
						entry = txtPIFUser;
						double pif;
						if (!double.TryParse(txtPIFUser.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out pif)) {
							throw new FormatException("Invalid input for power input factor\n\nPlease check the value and try again.");
						}
						// The check rejects only values below 1, so 1.0 itself passes and 0.98 is
						// rejected. There is no upper limit.
						if (pif < 1) {
							throw new Exception("Power input factor must be > 1\n\nPlease check the value and try again.");
						}
                        context.Project.SetProperty(wbOperations.GetDataReference(), "PIFUser", pif);

						// Incidence Options
						if (radioChokeUser.Checked) {
                            // The choke radio selects the choke option; every other state stores
                            // the incidence option. Both the choke margin and the gas angle below
                            // are still read.
                            context.Project.SetProperty(wbOperations.GetDataReference(), "IncidenceOption", Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.IncidenceType.choke);
						} else {
                            context.Project.SetProperty(wbOperations.GetDataReference(), "IncidenceOption", Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.IncidenceType.incidence);
						}

						// User Choke Margin
						entry = txtChokeUser;
						double chokeMargin;
						if (!double.TryParse(txtChokeUser.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out chokeMargin)) {
							throw new FormatException("Invalid input for choke margin\n\nPlease check the value and try again.");
						}
						// The choke margin is accepted on the closed range [0, 1]. Both 0 and 1
						// pass, while 1.01 or -0.01 is rejected.
						if (chokeMargin < 0) {
							throw new Exception("Choke margin must be > 0\n\nPlease check the value and try again.");
						}
						if (chokeMargin > 1) {
							throw new Exception("Choke margin must be < 1\n\nPlease check the value and try again.");
						}
                        context.Project.SetProperty(wbOperations.GetDataReference(), "ChokeUser", chokeMargin);

						// User Gas Angle into Impeller
						entry = txtAlpha3;
						// The inlet gas angle uses the same open (-90, 90) degree range as shroud
						// incidence. It is stored as a Quantity in degrees in both unit systems.
						double alpha3;
						if (!double.TryParse(txtAlpha3.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out alpha3)) {
							throw new FormatException("Invalid input for inlet gas angle\n\nPlease check the value and try again.");
						}
						if (alpha3 >= 90) {
							throw new Exception("Inlet gas angle must be < 90\n\nPlease check the value and try again.");
						}
						if (alpha3 <= -90) {
							throw new Exception("Inlet gas angle must be > -90\n\nPlease check the value and try again.");
						}
                        var quantityAlpha3 = new Quantity(alpha3, "degree");
                        context.Project.SetProperty(wbOperations.GetDataReference(), "Alpha3", quantityAlpha3);

						// Stage Settings
						if (radioVaneless.Checked) {
                            // The diffuser is vaneless when that radio is checked and vaned in
                            // every other case, so an unchecked pair stores vaned.
                            context.Project.SetProperty(wbOperations.GetDataReference(), "Diffuser", Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.DiffuserType.Vaneless);
						} else {
                            context.Project.SetProperty(wbOperations.GetDataReference(), "Diffuser", Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.DiffuserType.Vaned);
						}

						// Compressor Setting
						if (radioShrouded.Checked) {
							// The impeller type comes from VistaCommonTypes rather than the CCD
							// option types used above. It is shrouded only when radioShrouded is
							// checked.
							context.Project.SetProperty(wbOperations.GetDataReference(), "Impeller", Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes.ImpellerType.Shrouded);
						} else {
							context.Project.SetProperty(wbOperations.GetDataReference(), "Impeller", Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes.ImpellerType.Unshrouded);
						}
					}

                    // Gas Properties Tab Settings
                    tab = 1;
					// tab has just moved to 1, so a failure from here on points at the gas
					// properties tab. Index 0 stores the ideal model and 1 the real one. Any other
					// index, -1 included, stores ideal.
					switch (gasPropsList.SelectedIndex) {
						// Ideal Gas
						case 0:
							context.Project.SetProperty(wbOperations.GetDataReference(), "GasModelOption", Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes.GasModelType.Ideal);
							break;

						// Fluids
						case 1:
							context.Project.SetProperty(wbOperations.GetDataReference(), "GasModelOption", Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes.GasModelType.Real);
							break;

                        default:
                            context.Project.SetProperty(wbOperations.GetDataReference(), "GasModelOption", Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes.GasModelType.Ideal);
                            break;
					}
					
					// Gas Constant
					entry = txtRUser;
					// The gas constant must be strictly positive. Like the other parsed values it
					// is held in a local only long enough to be checked and written.
					double gasConstant; 
					if (!double.TryParse(txtRUser.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out gasConstant)) {
						throw new FormatException("Invalid input for gas constant\n\nPlease check the value and try again.");
					}
					if (gasConstant <= 0) {
						throw new Exception("Gas constant must be > 0\n\nPlease check the value and try again.");
					}
					// The unit is J kg^-1 K^-1 in SI mode and BTU lb^-1 F^-1 otherwise. The typed
					// number is stored without conversion, so 287 becomes 287 BTU lb^-1 F^-1 when
					// the flag is false.
					var quantityGasConstant = new Quantity(gasConstant, (this.guiDataModel.SIunits) ? "J kg^-1 K^-1" : "BTU lb^-1 F^-1");
                    context.Project.SetProperty(wbOperations.GetDataReference(), "RUser", quantityGasConstant);

					// Gamma
					entry = txtGammaUser;
					// Gamma is only checked for being positive, so values such as 0.9 are
					// accepted.
					double gamma;
					if (!double.TryParse(txtGammaUser.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out gamma)) {
						throw new FormatException("Invalid input for gamma\n\nPlease check the value and try again.");
					}
					if (gamma <= 0) {
						throw new Exception("Gamma must be > 0\n\nPlease check the value and try again.");
					}
                    context.Project.SetProperty(wbOperations.GetDataReference(), "GammaUser", gamma);

					// Viscosity Option
					switch (viscosityOptionList.SelectedIndex) {
						// An index outside 0 to 2 throws an ApplicationException. entry still
						// points at txtGammaUser when that happens.
						case 0:
                            context.Project.SetProperty(wbOperations.GetDataReference(), "ViscosityOption", Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes.ViscosityType.Kinematic);
							break;

						case 1:
                            context.Project.SetProperty(wbOperations.GetDataReference(), "ViscosityOption", Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes.ViscosityType.Dynamic);
							break;

						case 2:
                            context.Project.SetProperty(wbOperations.GetDataReference(), "ViscosityOption", Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes.ViscosityType.Sutherland);
							break;

						default:
							throw new ApplicationException("Unknown viscosity option specified.\n\nPlease check the setting and try again.");
					}

					// Kinematic Viscosity
					entry = txtNuUser;
					// Kinematic and dynamic viscosity are both parsed and must both be positive,
					// whichever viscosity option was stored above.
					double kinematicVis;
					if (!double.TryParse(txtNuUser.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out kinematicVis)) {
						throw new FormatException("Invalid input for kinematic viscosity\n\nPlease check the value and try again.");
					}
					if (kinematicVis <= 0) {
						throw new Exception("Kinematic viscosity must be > 0\n\nPlease check the value and try again.");
					}
					// Kinematic viscosity is tagged m^2 s^-1 or ft^2 s^-1 by the unit flag, again
					// without converting the number.
					var quantityKinematicVis = new Quantity(kinematicVis, (this.guiDataModel.SIunits) ? "m^2 s^-1" : "ft^2 s^-1");
                    context.Project.SetProperty(wbOperations.GetDataReference(), "NuUser", quantityKinematicVis);

					// Dynamic Viscosity
					entry = txtMuUser;
					double dynamicVis;
					if (!double.TryParse(txtMuUser.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out dynamicVis)) {
						throw new FormatException("Invalid input for dynamic viscosity\n\nPlease check the value and try again.");
					}
					if (dynamicVis <= 0) {
						throw new Exception("Dynamic viscosity must be > 0\n\nPlease check the value and try again.");
					}
					// Dynamic viscosity is tagged Pa s in SI mode and lb ft^-1 s^-1 otherwise.
					var quantityDynamicVis = new Quantity(dynamicVis, (this.guiDataModel.SIunits) ? "Pa s" : "lb ft^-1 s^-1");
                    context.Project.SetProperty(wbOperations.GetDataReference(), "MuUser", quantityDynamicVis);

					// Critical Pressure
					entry = txtCriticalPressure;
					// The critical property inputs that follow are validated whether the gas model
					// is ideal or real.
					double criticalPressure;
					if (!double.TryParse(txtCriticalPressure.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out criticalPressure)) {
						throw new FormatException("Invalid input for critical pressure\n\nPlease check the value and try again.");
					}
					if (criticalPressure <= 0) {
						throw new Exception("Critical pressure must be > 0\n\nPlease check the value and try again.");
					}
					// Critical pressure uses the same Pa or psi pair as the inlet stagnation
					// pressure.
					var quantityCriticalPressure = new Quantity(criticalPressure, (this.guiDataModel.SIunits) ? "Pa" : "psi");
                    context.Project.SetProperty(wbOperations.GetDataReference(), "CriticalPressure", quantityCriticalPressure);
				
					// Critical Temperature
					entry = txtCriticalTemp;
					double criticalTemp;
					if (!double.TryParse(txtCriticalTemp.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out criticalTemp)) {
						throw new FormatException("Invalid input for critical temperature\n\nPlease check the value and try again.");
					}
					// Same split as the stagnation temperature: above 0 K in SI mode, above
					// -459.67 F otherwise, with each branch writing its own Quantity.
					if (this.guiDataModel.SIunits) {
						if (criticalTemp <= 0) {
							throw new Exception("Critical temperature must be > 0 K\n\nPlease check the value and try again.");
						}
						var quantityCriticalTemp_SI = new Quantity(criticalTemp, "K");
                        context.Project.SetProperty(wbOperations.GetDataReference(), "CriticalTemp", quantityCriticalTemp_SI);
					} else {
						if (criticalTemp <= -459.67) {
							throw new Exception("Critical temperature must be > -459.67 F\n\nPlease check the value and try again.");
						}
						var quantityCriticalTemp_USC = new Quantity(criticalTemp, "F");
                        context.Project.SetProperty(wbOperations.GetDataReference(), "CriticalTemp", quantityCriticalTemp_USC);
					}

					// Critical Specific Volume
					entry = txtCriticalVol;
					double criticalVol;
					if (!double.TryParse(txtCriticalVol.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out criticalVol)) {
						throw new FormatException("Invalid input for critical specific volume\n\nPlease check the value and try again.");
					}
					if (criticalVol <= 0) {
						throw new Exception("Critical specific volume must be > 0\n\nPlease check the value and try again.");
					}
					// Critical specific volume is tagged per unit mass, kg^-1 m^3 or lb^-1 ft^3,
					// following the unit flag.
					var quantityCriticalVol = new Quantity(criticalVol, (this.guiDataModel.SIunits) ? "kg^-1 m^3" : "lb^-1 ft^3");
                    context.Project.SetProperty(wbOperations.GetDataReference(), "CriticalVol", quantityCriticalVol);

					// Acentric Factor
					entry = txtAcentric;
					// The acentric factor has no range check, so negative values are stored as
					// typed.
					double acentric;
					if (!double.TryParse(txtAcentric.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out acentric)) {
						throw new FormatException("Invalid input for acentric factor\n\nPlease check the value and try again.");
					}
                    context.Project.SetProperty(wbOperations.GetDataReference(), "Acentric", acentric);

                    // tabCp marks the Cp polynomial sub-tab: 0 for the lower temperature range
                    // read next, 1 for the upper range further down. Together with tab = 1 it
                    // locates a failing Cp input.
                    tabCp = 0;
					// Minimum Cp Temperature
					entry = txtCp_Amin;
					double cp_Amin;
					if (!double.TryParse(txtCp_Amin.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out cp_Amin)) {
						throw new FormatException("Invalid input for minimum temperature in Cp polynomial lower range\n\nPlease check the value and try again.");
					}
					// Each Cp range temperature is only checked for being positive and is stored
					// as a plain double with no unit. The minimum and maximum are not compared
					// with each other here.
					if (cp_Amin <= 0) {
						throw new Exception("Minimum temperature in Cp polynomial lower range must be > 0\n\nPlease check the value and try again.");
					}
                    context.Project.SetProperty(wbOperations.GetDataReference(), "Cp_Amin", cp_Amin);

					// Maximum Cp Temperature
					entry = txtCp_Amax;
					double cp_Amax;
					if (!double.TryParse(txtCp_Amax.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out cp_Amax)) {
						throw new FormatException("Invalid input for maximum temperature in Cp polynomial lower range\n\nPlease check the value and try again.");
					}
					if (cp_Amax <= 0) {
						throw new Exception("Maximum temperature in Cp polynomial lower range must be > 0\n\nPlease check the value and try again.");
					}
                    context.Project.SetProperty(wbOperations.GetDataReference(), "Cp_Amax", cp_Amax);

					// Cp_A0
					entry = txtCp_A0;
					// The eight lower-range coefficients Cp_A0 to Cp_A7 are each parsed in turn
					// and stored as plain doubles without any range check. The ordinal in each
					// message matches the index plus one.
					double cp_A0;
					if (!double.TryParse(txtCp_A0.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out cp_A0)) {
						throw new FormatException("Invalid input for 1st coefficient in Cp polynomial lower range\n\nPlease check the value and try again.");
					}
                    context.Project.SetProperty(wbOperations.GetDataReference(), "Cp_A0", cp_A0);

					// Cp_A1
					entry = txtCp_A1;
					double cp_A1;
					if (!double.TryParse(txtCp_A1.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out cp_A1)) {
						throw new FormatException("Invalid input for 2nd coefficient in Cp polynomial lower range\n\nPlease check the value and try again.");
					}
                    context.Project.SetProperty(wbOperations.GetDataReference(), "Cp_A1", cp_A1);

					// Cp_A2
					entry = txtCp_A2;
					double cp_A2;
					if (!double.TryParse(txtCp_A2.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out cp_A2)) {
						throw new FormatException("Invalid input for 3rd coefficient in Cp polynomial lower range\n\nPlease check the value and try again.");
					}
                    context.Project.SetProperty(wbOperations.GetDataReference(), "Cp_A2", cp_A2);

					// Cp_A3
					entry = txtCp_A3;
					double cp_A3;
					if (!double.TryParse(txtCp_A3.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out cp_A3)) {
						throw new FormatException("Invalid input for 4th coefficient in Cp polynomial lower range\n\nPlease check the value and try again.");
					}
                    context.Project.SetProperty(wbOperations.GetDataReference(), "Cp_A3", cp_A3);

					// Cp_A4
					entry = txtCp_A4;
					double cp_A4;
					if (!double.TryParse(txtCp_A4.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out cp_A4)) {
						throw new FormatException("Invalid input for 5th coefficient in Cp polynomial lower range\n\nPlease check the value and try again.");
					}
                    context.Project.SetProperty(wbOperations.GetDataReference(), "Cp_A4", cp_A4);

					// Cp_A5
					entry = txtCp_A5;
					double cp_A5;
					if (!double.TryParse(txtCp_A5.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out cp_A5)) {
						throw new FormatException("Invalid input for 6th coefficient in Cp polynomial lower range\n\nPlease check the value and try again.");
					}
                    context.Project.SetProperty(wbOperations.GetDataReference(), "Cp_A5", cp_A5);

					// Cp_A6
					entry = txtCp_A6;
					double cp_A6;
					if (!double.TryParse(txtCp_A6.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out cp_A6)) {
						throw new FormatException("Invalid input for 7th coefficient in Cp polynomial lower range\n\nPlease check the value and try again.");
					}
                    context.Project.SetProperty(wbOperations.GetDataReference(), "Cp_A6", cp_A6);

					// Cp_A7
					entry = txtCp_A7;
					double cp_A7;
					if (!double.TryParse(txtCp_A7.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out cp_A7)) {
						throw new FormatException("Invalid input for 8th coefficient in Cp polynomial lower range\n\nPlease check the value and try again.");
					}
                    context.Project.SetProperty(wbOperations.GetDataReference(), "Cp_A7", cp_A7);

                    // The upper range reads only a maximum temperature, Cp_Bmax, before its
                    // coefficients. No upper-range minimum is read in this method.
                    tabCp = 1;
					// Maximum Cp Temperature
					entry = txtCp_Bmax;
					// Cp_Bmax follows the same positive-only rule as Cp_Amin and Cp_Amax, with no
					// comparison against Cp_Amax.
					double cp_Bmax;
					if (!double.TryParse(txtCp_Bmax.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out cp_Bmax)) {
						throw new FormatException("Invalid input for maximum temperature in Cp polynomial upper range\n\nPlease check the value and try again.");
					}
					if (cp_Bmax <= 0) {
						throw new Exception("Maximum temperature in Cp polynomial upper range must be > 0\n\nPlease check the value and try again.");
					}
                    context.Project.SetProperty(wbOperations.GetDataReference(), "Cp_Bmax", cp_Bmax);

					// Cp_B0
					entry = txtCp_B0;
					// Cp_B0 to Cp_B7 mirror the lower-range coefficients: eight values, parsed in
					// order, stored unchecked. tabCp stays 1 until the end of the method.
					double cp_B0;
					if (!double.TryParse(txtCp_B0.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out cp_B0)) {
						throw new FormatException("Invalid input for 1st coefficient in Cp polynomial upper range\n\nPlease check the value and try again.");
					}
                    context.Project.SetProperty(wbOperations.GetDataReference(), "Cp_B0", cp_B0);

					// Cp_B1
					entry = txtCp_B1;
					double cp_B1;
					if (!double.TryParse(txtCp_B1.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out cp_B1)) {
						throw new FormatException("Invalid input for 2nd coefficient in Cp polynomial upper range\n\nPlease check the value and try again.");
					}
                    context.Project.SetProperty(wbOperations.GetDataReference(), "Cp_B1", cp_B1);

					// Cp_B2
					entry = txtCp_B2;
					double cp_B2;
					if (!double.TryParse(txtCp_B2.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out cp_B2)) {
						throw new FormatException("Invalid input for 3rd coefficient in Cp polynomial upper range\n\nPlease check the value and try again.");
					}
                    context.Project.SetProperty(wbOperations.GetDataReference(), "Cp_B2", cp_B2);

					// Cp_B3
					entry = txtCp_B3;
					double cp_B3;
					if (!double.TryParse(txtCp_B3.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out cp_B3)) {
						throw new FormatException("Invalid input for 4th coefficient in Cp polynomial upper range\n\nPlease check the value and try again.");
					}
                    context.Project.SetProperty(wbOperations.GetDataReference(), "Cp_B3", cp_B3);

					// Cp_B4
					entry = txtCp_B4;
					double cp_B4;
					if (!double.TryParse(txtCp_B4.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out cp_B4)) {
						throw new FormatException("Invalid input for 5th coefficient in Cp polynomial upper range\n\nPlease check the value and try again.");
					}
                    context.Project.SetProperty(wbOperations.GetDataReference(), "Cp_B4", cp_B4);

					// Cp_B5
					entry = txtCp_B5;
					double cp_B5;
					if (!double.TryParse(txtCp_B5.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out cp_B5)) {
						throw new FormatException("Invalid input for 6th coefficient in Cp polynomial upper range\n\nPlease check the value and try again.");
					}
                    context.Project.SetProperty(wbOperations.GetDataReference(), "Cp_B5", cp_B5);

					// Cp_B6
					entry = txtCp_B6;
					double cp_B6;
					if (!double.TryParse(txtCp_B6.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out cp_B6)) {
						throw new FormatException("Invalid input for 7th coefficient in Cp polynomial upper range\n\nPlease check the value and try again.");
					}
                    context.Project.SetProperty(wbOperations.GetDataReference(), "Cp_B6", cp_B6);

					// Cp_B7
					entry = txtCp_B7;
					double cp_B7;
					if (!double.TryParse(txtCp_B7.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out cp_B7)) {
						throw new FormatException("Invalid input for 8th coefficient in Cp polynomial upper range\n\nPlease check the value and try again.");
					}
                    context.Project.SetProperty(wbOperations.GetDataReference(), "Cp_B7", cp_B7);

					// Material Properties Buttons
					if (radioUserMaterial.Checked) {
                        // User material properties when radioUserMaterial is checked, the database
                        // otherwise. The material list below is stored in both cases.
                        context.Project.SetProperty(wbOperations.GetDataReference(), "MaterialPropsOption", Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes.MaterialPropsType.User);
					} else {
                        context.Project.SetProperty(wbOperations.GetDataReference(), "MaterialPropsOption", Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes.MaterialPropsType.Database);
					}

					// Material Settings
					switch (materialList.SelectedIndex) {
						// Indices 0 to 14 map one-to-one onto the material names in list order.
						// Any other index, including -1 for no selection, stores Air, the same as
						// index 0.
						case 0:
							context.Project.SetProperty(wbOperations.GetDataReference(), "MaterialNameSelection", Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes.MaterialNamesList.Air);
							break;

						case 1:
							context.Project.SetProperty(wbOperations.GetDataReference(), "MaterialNameSelection", Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes.MaterialNamesList.CarbonDioxide);
							break;

						case 2:
							context.Project.SetProperty(wbOperations.GetDataReference(), "MaterialNameSelection", Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes.MaterialNamesList.Hydrogen);
							break;

						case 3:
							context.Project.SetProperty(wbOperations.GetDataReference(), "MaterialNameSelection", Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes.MaterialNamesList.Methane);
							break;

						case 4:
							context.Project.SetProperty(wbOperations.GetDataReference(), "MaterialNameSelection", Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes.MaterialNamesList.Nitrogen);
							break;

						case 5:
							context.Project.SetProperty(wbOperations.GetDataReference(), "MaterialNameSelection", Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes.MaterialNamesList.Oxygen);
							break;

						case 6:
							context.Project.SetProperty(wbOperations.GetDataReference(), "MaterialNameSelection", Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes.MaterialNamesList.Parahydrogen);
							break;

						case 7:
							context.Project.SetProperty(wbOperations.GetDataReference(), "MaterialNameSelection", Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes.MaterialNamesList.Propylene);
							break;

						case 8:
							context.Project.SetProperty(wbOperations.GetDataReference(), "MaterialNameSelection", Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes.MaterialNamesList.R123);
							break;

						case 9:
							context.Project.SetProperty(wbOperations.GetDataReference(), "MaterialNameSelection", Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes.MaterialNamesList.R125);
							break;

						case 10:
							context.Project.SetProperty(wbOperations.GetDataReference(), "MaterialNameSelection", Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes.MaterialNamesList.R134a);
							break;

						case 11:
							context.Project.SetProperty(wbOperations.GetDataReference(), "MaterialNameSelection", Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes.MaterialNamesList.R141b);
							break;

						case 12:
							context.Project.SetProperty(wbOperations.GetDataReference(), "MaterialNameSelection", Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes.MaterialNamesList.R142b);
							break;

						case 13:
							context.Project.SetProperty(wbOperations.GetDataReference(), "MaterialNameSelection", Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes.MaterialNamesList.R245fa);
							break;

						case 14:
							context.Project.SetProperty(wbOperations.GetDataReference(), "MaterialNameSelection", Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes.MaterialNamesList.Water);
							break;

						default:
							context.Project.SetProperty(wbOperations.GetDataReference(), "MaterialNameSelection", Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes.MaterialNamesList.Air);
							break;
					}

                    // Geometry Tab Settings
                    tab = 2;

					// Hub Inlet Diameter
					entry = txtD3Hub;
					// tab is now 2, so failures from here on point at the geometry tab. Lengths on
					// this tab are tagged mm in SI mode and in otherwise.
					double d3Hub;
					if (!double.TryParse(txtD3Hub.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out d3Hub)) {
						throw new FormatException("Invalid input for hub inlet diameter\n\nPlease check the value and try again.");
					}
					if (d3Hub <= 0) {
						throw new Exception("Hub inlet diameter must be > 0\n\nPlease check the value and try again.");
					}
					var quantityD3Hub = new Quantity(d3Hub, (this.guiDataModel.SIunits) ? "mm" : "in");
                    context.Project.SetProperty(wbOperations.GetDataReference(), "D3Hub", quantityD3Hub);

					// Stacking Method
                    switch ((chkBetaBlade3Hub.Checked) ? (radioBladeBeta3HubTan.Checked) ? 1 : 2 : 0) {
						// The switch value comes from a nested conditional. If chkBetaBlade3Hub is
						// unchecked the value is 0, Radial, whatever the radio shows. If it is
						// checked, it is 1, Tan, when radioBladeBeta3HubTan is checked, and 2,
						// Sin, when it is not.
						case 0:
							context.Project.SetProperty(wbOperations.GetDataReference(), "StackingOption", Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.StackingType.Radial);
							break;

						case 1:
							context.Project.SetProperty(wbOperations.GetDataReference(), "StackingOption", Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.StackingType.Tan);
							break;

						case 2:
							context.Project.SetProperty(wbOperations.GetDataReference(), "StackingOption", Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.StackingType.Sin);
							break;

						default:
							context.Project.SetProperty(wbOperations.GetDataReference(), "StackingOption", Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.StackingType.Radial);
							break;
					}
                    // The same expression is evaluated again and stored as a bare integer under
                    // "Stacking" next to the enum. For a checked box with the tan radio clear,
                    // StackingOption is Sin and Stacking is 2.
                    context.Project.SetProperty(wbOperations.GetDataReference(), "Stacking", ((chkBetaBlade3Hub.Checked) ? (radioBladeBeta3HubTan.Checked) ? 1 : 2 : 0));

					// User Hub Inlet Blade Angle
					entry = txtBetaBlade3HubUser;
					// The hub blade angle is validated on the open range (-90, 90) even when
					// radial stacking is selected and the angle field is not used for it.
					double betaBlade3Hub;
					if (!double.TryParse(txtBetaBlade3HubUser.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out betaBlade3Hub)) {
						throw new FormatException("Invalid input for hub vane inlet angle\n\nPlease check the value and try again.");
					}
					if (betaBlade3Hub <= -90) {
						throw new Exception("Hub vane inlet angle must be > -90 degrees\n\nPlease check the value and try again.");
					}
					if (betaBlade3Hub >= 90) {
						throw new Exception("Hub vane inlet angle must be < 90 degrees\n\nPlease check the value and try again.");
					}
					var quantityBetaBlade3Hub = new Quantity(betaBlade3Hub, "degree");
                    context.Project.SetProperty(wbOperations.GetDataReference(), "BetaBlade3HubUser", quantityBetaBlade3Hub);

					// Hub Thickness
					entry = txtThkHub;
					// Hub thickness must be strictly positive and takes the same mm or in unit as
					// the hub diameter.
					double thkHub;
					if (!double.TryParse(txtThkHub.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out thkHub)) {
						throw new FormatException("Invalid input for hub thickness\n\nPlease check the value and try again.");
					}
					if (thkHub <= 0) {
						throw new Exception("Hub thickness must be > 0\n\nPlease check the value and try again.");
					}
					var quantityThkHub = new Quantity(thkHub, (this.guiDataModel.SIunits) ? "mm" : "in");
                    context.Project.SetProperty(wbOperations.GetDataReference(), "ThkHub", quantityThkHub);

					// Inducer Shroud Diameter Option
					switch (d3List.SelectedIndex) {
						// Three shroud diameter options map to indices 0 to 2. Any other index
						// throws an ApplicationException whose message has no "check the value"
						// suffix, and entry still points at txtThkHub then.
						case 0:
							context.Project.SetProperty(wbOperations.GetDataReference(), "ShroudDiameterOption", Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.ShroudDiameterType.Diameter);
							break;

						case 1:
							context.Project.SetProperty(wbOperations.GetDataReference(), "ShroudDiameterOption", Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.ShroudDiameterType.Angle);
							break;

						case 2:
							context.Project.SetProperty(wbOperations.GetDataReference(), "ShroudDiameterOption", Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.ShroudDiameterType.Optimum);
							break;

						default:
							throw new ApplicationException("Unknown inducer shroud diameter option selected");
					}
					
					// User Shroud Inlet Diameter
					entry = txtD3ShrUser;
					// The user shroud diameter is checked and stored whichever diameter option was
					// chosen. It is not compared with the hub diameter.
					double d3Shr;
					if (!double.TryParse(txtD3ShrUser.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out d3Shr)) {
						throw new FormatException("Invalid input for shroud inlet diameter\n\nPlease check the value and try again.");
					}
					if (d3Shr <= 0) {
						throw new Exception("Shroud inlet diameter must be > 0\n\nPlease check the value and try again.");
					}
					var quantityD3Shr = new Quantity(d3Shr, (this.guiDataModel.SIunits) ? "mm" : "in");
                    context.Project.SetProperty(wbOperations.GetDataReference(), "D3ShrUser", quantityD3Shr);

					// User Shroud Inlet Blade Angle
					entry = txtBetaBlade3ShrUser;
					// Same open (-90, 90) degree range as the hub blade angle.
					double betaBlade3Shr;
					if (!double.TryParse(txtBetaBlade3ShrUser.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out betaBlade3Shr)) {
						throw new FormatException("Invalid input for shroud vane inlet angle\n\nPlease check the value and try again.");
					}
					if (betaBlade3Shr <= -90) {
						throw new Exception("Shroud vane inlet angle must be > -90 degrees\n\nPlease check the value and try again.");
					}
					if (betaBlade3Shr >= 90) {
						throw new Exception("Shroud vane inlet angle must be < 90 degrees\n\nPlease check the value and try again.");
					}
					var quantityBetaBlade3Shr = new Quantity(betaBlade3Shr, "degree");
                    context.Project.SetProperty(wbOperations.GetDataReference(), "BetaBlade3ShrUser", quantityBetaBlade3Shr);
				
					// Shroud Thickness
					entry = txtThkShr;
					// Shroud thickness follows the same positive-only, mm or in rule as the hub
					// thickness.
					double thkShr;
					if (!double.TryParse(txtThkShr.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out thkShr)) {
						throw new FormatException("Invalid input for shroud thickness\n\nPlease check the value and try again.");
					}
					if (thkShr <= 0) {
						throw new Exception("Shroud thickness must be > 0\n\nPlease check the value and try again.");
					}
					var quantityThkShr = new Quantity(thkShr, (this.guiDataModel.SIunits) ? "mm" : "in");
                    context.Project.SetProperty(wbOperations.GetDataReference(), "ThkShr", quantityThkShr);

					// Inlet Edge
					entry = txtShrLELoc;
					double shrLELoc;
					if (!double.TryParse(txtShrLELoc.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out shrLELoc)) {
						throw new FormatException("Invalid input for leading edge location on shroud\n\nPlease check the value and try again.");
					}
					// The leading edge location is accepted on the closed range [0, 80] in %M, so
					// 0 and 80 both pass and 80.5 is rejected. It is stored as a plain double.
					if (shrLELoc < 0) {
						throw new Exception("Leading edge location on shroud must be > 0 %M \n\nPlease check the value and try again.");
					}
					if (shrLELoc > 80) {
						throw new Exception("Leading edge location on shroud must be < 80 %M \n\nPlease check the value and try again.");
					}
                    context.Project.SetProperty(wbOperations.GetDataReference(), "ShrLELoc", shrLELoc);
                    // The normal-to-hub flag is written straight from the check box, right after
                    // the location and before the inclination is validated.
                    context.Project.SetProperty(wbOperations.GetDataReference(), "NormalToHubLE", chkNormalToHubLE.Checked);

					// User LE Inclination
					entry = txtLEInclinationUser;
					// Leading edge inclination is accepted on the closed range [0, 90] degrees,
					// unlike the blade angles, whose bounds are excluded.
					double leInclinationUser;
					if (!double.TryParse(txtLEInclinationUser.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out leInclinationUser)) {
						throw new FormatException("Invalid input for leading edge inclination\n\nPlease check the value and try again.");
					}
					if (leInclinationUser < 0) {
						throw new Exception("Leading edge inclination must be >= 0 degrees\n\nPlease check the value and try again.");
					}
					if (leInclinationUser > 90) {
						throw new Exception("Leading edge inclination must be <= 90 degrees\n\nPlease check the value and try again.");
					}
					var quantityLEInclinationUser = new Quantity(leInclinationUser, "degree");
                    context.Project.SetProperty(wbOperations.GetDataReference(), "LEInclinationUser", quantityLEInclinationUser);

					// Number of Main Vanes
					entry = txtNMain;
					int nMain;
					// int.TryParse without a style argument parses as an integer in the current
					// culture. Decimal or exponent forms such as "12.0" or "1e1" fail with the
					// FormatException message.
					if (!int.TryParse(txtNMain.Text, out nMain)) {
						throw new FormatException("Invalid input for number of main vanes\n\nPlease check the value and try again.");
					}
					// At least two main vanes are required: 2 passes, while 1, 0 and negatives are
					// rejected.
					if (nMain <= 1) {
						throw new Exception("Number of main vanes must be > 1\n\nPlease check the value and try again.");
					}
                    context.Project.SetProperty(wbOperations.GetDataReference(), "NMain", nMain);

					// Number of Intervanes
					entry = txtNSplit;
					int nSplit;
					if (!int.TryParse(txtNSplit.Text, out nSplit)) {
						throw new FormatException("Invalid input for number of intervanes\n\nPlease check the value and try again.");
					}
					// Zero intervanes is allowed, so only negative counts are rejected here.
					if (nSplit < 0) {
						throw new Exception("Number of intervanes cannot be negative\n\nPlease check the value and try again.");
					}
                    context.Project.SetProperty(wbOperations.GetDataReference(), "NSplit", nSplit);

					// User Backsweep Angle
					entry = txtBetaBlade5;
					double betaBlade5;
					if (!double.TryParse(txtBetaBlade5.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out betaBlade5)) {
						throw new FormatException("Invalid input for backsweep angle\n\nPlease check the value and try again.");
					}
					// The backsweep angle uses the open (-90, 90) degree range, so -90 and 90
					// themselves are rejected.
					if (betaBlade5 <= -90) {
						throw new Exception("Backsweep angle must be > -90\n\nPlease check the value and try again.");
					}
					if (betaBlade5 >= 90) {
						throw new Exception("Backsweep angle must be < 90\n\nPlease check the value and try again.");
					}
					var quantityBetaBlade5 = new Quantity(betaBlade5, "degree");
                    context.Project.SetProperty(wbOperations.GetDataReference(), "BetaBlade5", quantityBetaBlade5);

					// Clearance Option
					if (radioClearUser.Checked) {
						// A user clearance when radioClearUser is checked, a ratio otherwise. Both
						// the ratio and the absolute clearance below are validated and stored
						// either way.
						context.Project.SetProperty(wbOperations.GetDataReference(), "ClearanceOption", Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes.ClearanceType.User);
					} else {
						context.Project.SetProperty(wbOperations.GetDataReference(), "ClearanceOption", Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes.ClearanceType.Ratio);
					}

					// Clearance Ratio
					entry = txtClearRatioUser;
					double clearRatio;
					if (!double.TryParse(txtClearRatioUser.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out clearRatio)) {
						throw new FormatException("Invalid input for axial tip clearance ratio\n\nPlease check the value and try again.");
					}
					// The clearance ratio accepts the range [0, 1).
					if (clearRatio < 0) {
						throw new Exception("Axial tip clearance ratio must be >= 0\n\nPlease check the value and try again.");
					}
					if (clearRatio >= 1) {
						throw new Exception("Axial tip clearance must be < 1\n\nPlease check the value and try again.");
					}
                    context.Project.SetProperty(wbOperations.GetDataReference(), "ClearRatioUser", clearRatio);

					// Axial Clearance
					entry = txtClearUser;
					double clearUser;
					if (!double.TryParse(txtClearUser.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out clearUser)) {
						throw new FormatException("Invalid input for axial tip clearance\n\nPlease check the value and try again.");
					}
					// The absolute clearance may be 0 but not negative, and it has no upper limit.
					// It takes mm or in from the unit flag.
					if (clearUser < 0) {
						throw new Exception("Axial tip clearance must be >= 0\n\nPlease check the value and try again.");
					}
					var quantityClearUser = new Quantity(clearUser, (this.guiDataModel.SIunits) ? "mm" : "in");
                    context.Project.SetProperty(wbOperations.GetDataReference(), "ClearUser", quantityClearUser);

					// Vane Surface Finish
					switch (roughList.SelectedIndex) {
						// Only two finishes are mapped. Any other index throws an
						// ApplicationException while entry still points at txtClearUser.
						case 0:
							context.Project.SetProperty(wbOperations.GetDataReference(), "SurfaceFinish", Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes.RoughnessType.Machined);
							break;

						case 1:
							context.Project.SetProperty(wbOperations.GetDataReference(), "SurfaceFinish", Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes.RoughnessType.Cast);
							break;

						default:
							throw new ApplicationException("Unknown vane roughness type.\n\nPlease check the selection and try again.");
					}

					// Impeller Length Option
					if (radioAxialLengthUser.Checked) {
						// User impeller length when radioAxialLengthUser is checked, automatic
						// otherwise. The length text box is still parsed below.
						context.Project.SetProperty(wbOperations.GetDataReference(), "ImpellerLengthOption", Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes.ImpellerLengthType.User);
					} else {
						context.Project.SetProperty(wbOperations.GetDataReference(), "ImpellerLengthOption", Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes.ImpellerLengthType.Automatic);
					}

					// User Axial Length
					entry = txtLength;
					double length;
					if (!double.TryParse(txtLength.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out length)) {
						throw new FormatException("Invalid input for impeller %axial length\n\nPlease check the value and try again.");
					}
					// The length is treated as a fraction, so the 5% floor is 0.05. A value of
					// 0.05 passes and 0.049 fails. There is no upper bound, and the value is
					// stored as a plain double.
					if (length < 0.05) {
						throw new Exception("Impeller %axial length must be >= 5%\n\nPlease check the value and try again.");
					}
                    context.Project.SetProperty(wbOperations.GetDataReference(), "ImpellerLength", length);

					// User Rake Angle
					entry = txtRake;
					double rakeAngle;
					if (!double.TryParse(txtRake.Text, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out rakeAngle)) {
						throw new FormatException("Invalid input for impeller rake angle\n\nPlease check the value and try again.");
					}
					// The rake angle is accepted on [0, 90): 0 passes and 90 fails.
					if (rakeAngle < 0) {
						throw new Exception("Impeller rake angle must be positive\n\nPlease check the value and try again.");
					}
					if (rakeAngle >= 90) {
						throw new Exception("Impeller rake angle must be < 90 degrees\n\nPlease check the value and try again.");
					}
					// The rake angle is the last value written. Reaching this SetProperty without
					// an exception means every property in the pass was stored.
					var quantityRakeAngle = new Quantity(rakeAngle, "degree");
                    context.Project.SetProperty(wbOperations.GetDataReference(), "RakeAngle", quantityRakeAngle);

				} catch (FormatException ex) {
					// This handler must come before the general Exception handler, because C#
					// requires a more specific catch clause to precede a more general one. Both
					// handlers perform the same three steps.
					calculationBox.Enabled = false;
					lblErrorMsg.Text = ex.Message.ToString();
					// display the OK button
					btnOK.Visible = true;
				} catch (Exception ex) {
					// This catches the range errors, the ApplicationExceptions thrown by the list
					// switches, and any other exception raised inside the try block. The message
					// is shown as-is, and entry, tab and tabCp keep the location they held when it
					// was thrown.
					calculationBox.Enabled = false;
					lblErrorMsg.Text = ex.Message.ToString();
					// display the OK button
					btnOK.Visible = true;
				}
			}
		}
    }
}
