/*
 * Draws the inlet and exit velocity triangles on the VelTriIn and VelTriExit panels and commits
 * user edits to the data model, and also handles activation, menus and closing for the designer
 * form. Each paint handler reads three velocity fields (u2, vw2 and vr2 for the inlet; u3shroud,
 * vw3rms and vax3rms for the exit), scales them into the panel and moves five labels beside the
 * sides it drew. Input controls call PopulateDataModel when they lose focus or when Enter is
 * typed, and deactivating the form does the same. On activation the form takes its title from the
 * project under a read lock and calls PopulateGUI. If WillBeUpdated reports false, it also
 * refreshes the results and forces the triangle panels to repaint.
 */
namespace Melmedex.TurboSystem.RTDGUI
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
    using System.Reflection;
    

    using Melmedex.Core;
    using Melmedex.Core.Commands;

    using Melmedex.TurboSystem.VistaCommonTools;
    
    /// <summary>
	/// VistaRTD GUIForm is the main interface for the Radial Turbine Designer
	/// </summary>
	public partial class GUIForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Builds the inlet triangle from four points on a baseline. Point 0 is the left border.
        /// Point 1 is u2 to its right. Point 2 is (u2 - vw2) to the right. Point 3 sits vr2 above
        /// point 2. All distances are multiplied by one scale factor, so both axes use the same
        /// pixels per unit.
        /// </summary>
        private void VelTriIn_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                float[] xpoints = new float[4], ypoints = new float[4];
                PointF[] p_ColOrigin = new PointF[4], p_ArrowOrigin = new PointF[4];

                float a, b, sf;

                Graphics g = e.Graphics;
                Pen p1 = Pens.Red, p2 = Pens.Black;
                float W1, H1, border;

                W1 = VelTriIn.Size.Width;
                border = 30;
                // The 60 pixels held back below the baseline make room for the two dimension
                // arrows, which sit 20 and 40 pixels under it.
                H1 = VelTriIn.Size.Height - 60;

                // calc pixels per m/s
                if (vw2 < 0)
                    a = (W1 - 2 * border) / (u2 - vw2);
                else
                    a = (W1 - 2 * border) / (u2);

                // Only one border is taken from the height, because the baseline already sits at
                // H1. With b as the scale, point 3 lands at y = H1 - (H1 - border) = border,
                // exactly one border from the top edge.
                b = (H1 - 1 * border) / vr2;

                // scale to smallest value, most restricted axis
                if (b < a)
                    sf = b;
                else
                    sf = a;

                xpoints[0] = border; ypoints[0] = H1;	//origin point		
                xpoints[1] = border + sf * u2; ypoints[1] = H1;
                xpoints[2] = border + sf * (u2 - vw2); ypoints[2] = H1;
                xpoints[3] = border + sf * (u2 - vw2); ypoints[3] = H1 - sf * vr2;

                // calc the points
                for (int i = 0; i < 4; i++)
                    p_ColOrigin[i] = new PointF(xpoints[i], ypoints[i]);

                // Arrows 0 and 1 run 40 pixels below points 0 and 1 and span the full u2 length.
                p_ArrowOrigin[0] = new PointF(p_ColOrigin[0].X, p_ColOrigin[0].Y + 40);
                p_ArrowOrigin[1] = new PointF(p_ColOrigin[1].X, p_ColOrigin[1].Y + 40);

                // Arrows 2 and 3 run 20 pixels below and span from point 2 to point 1, the vw2
                // part of the base. Index 3 reuses point 1's X on purpose, so this arrow ends
                // where the u2 arrow ends.
                p_ArrowOrigin[2] = new PointF(p_ColOrigin[2].X, p_ColOrigin[2].Y + 20);
                p_ArrowOrigin[3] = new PointF(p_ColOrigin[1].X, p_ColOrigin[1].Y + 20);

                // draw triangle
                g.DrawLine(p1, p_ColOrigin[0], p_ColOrigin[1]);
                // Red lines: 0-1 and 2-1 lie on the baseline, 2-3 is the vertical side, and 0-3
                // and 1-3 are the two slanted sides meeting at the apex.
                g.DrawLine(p1, p_ColOrigin[2], p_ColOrigin[1]);
                g.DrawLine(p1, p_ColOrigin[2], p_ColOrigin[3]);
                g.DrawLine(p1, p_ColOrigin[0], p_ColOrigin[3]);
                g.DrawLine(p1, p_ColOrigin[1], p_ColOrigin[3]);

                // draw arrow
                g.DrawLine(p2, p_ArrowOrigin[0], p_ArrowOrigin[1]);
                // Each arrow end gets a short vertical tick, 3 pixels above and 3 below its line,
                // to mark where the dimension stops.
                g.DrawLine(p2, p_ArrowOrigin[0].X, p_ArrowOrigin[0].Y + 3, p_ArrowOrigin[0].X, p_ArrowOrigin[0].Y - 3);
                g.DrawLine(p2, p_ArrowOrigin[1].X, p_ArrowOrigin[1].Y + 3, p_ArrowOrigin[1].X, p_ArrowOrigin[1].Y - 3);

                g.DrawLine(p2, p_ArrowOrigin[2], p_ArrowOrigin[3]);
                g.DrawLine(p2, p_ArrowOrigin[2].X, p_ArrowOrigin[2].Y + 3, p_ArrowOrigin[2].X, p_ArrowOrigin[2].Y - 3);
                g.DrawLine(p2, p_ArrowOrigin[3].X, p_ArrowOrigin[3].Y + 3, p_ArrowOrigin[3].X, p_ArrowOrigin[3].Y - 3);

                // The labels are shown again on every successful paint, because a failed paint
                // hides them. Their positions are recomputed each time from the panel's current
                // size.
                vtsketchlblU2.Visible = true; vtsketchlblVw2.Visible = true; vtsketchlblVr2.Visible = true; vtsketchlblW2.Visible = true; vtsketchlblV2.Visible = true;
                // A label's Location is its top-left corner. Subtracting 10 and 12 from an arrow's
                // midpoint places the text just above and slightly left of the middle of that
                // arrow.
                vtsketchlblU2.Location = new System.Drawing.Point((int)(.5f * (p_ArrowOrigin[0].X + p_ArrowOrigin[1].X)) - 10, (int)(.5f * (p_ArrowOrigin[0].Y + p_ArrowOrigin[1].Y)) - 12);
                vtsketchlblVw2.Location = new System.Drawing.Point((int)(.5f * (p_ArrowOrigin[2].X + p_ArrowOrigin[3].X)) - 10, (int)(.5f * (p_ArrowOrigin[2].Y + p_ArrowOrigin[3].Y)) - 12);
                // The vr2 label goes at the midpoint of the vertical side 2-3, with no offset. The
                // next two labels go 15 pixels above the midpoints of the slanted sides 0-3 and
                // 3-1.
                vtsketchlblVr2.Location = new System.Drawing.Point((int)(.5f * (p_ColOrigin[2].X + p_ColOrigin[3].X)), (int)(.5f * (p_ColOrigin[2].Y + p_ColOrigin[3].Y)));
                vtsketchlblW2.Location = new System.Drawing.Point((int)(.5f * (p_ColOrigin[0].X + p_ColOrigin[3].X)), (int)(.5f * (p_ColOrigin[0].Y + p_ColOrigin[3].Y)) - 15);
                vtsketchlblV2.Location = new System.Drawing.Point((int)(.5f * (p_ColOrigin[3].X + p_ColOrigin[1].X)), (int)(.5f * (p_ColOrigin[3].Y + p_ColOrigin[1].Y)) - 15);
            }
            catch
            {
                // If anything in the try block throws, whatever was drawn is wiped to white and
                // all five labels are hidden. This way a failed paint leaves no partial triangle
                // and no stray labels.
                e.Graphics.Clear(Color.White);
                vtsketchlblU2.Visible = false; vtsketchlblVw2.Visible = false; vtsketchlblVr2.Visible = false; vtsketchlblW2.Visible = false; vtsketchlblV2.Visible = false;
            }

        }

        /// <summary>
        /// Same construction as the inlet triangle, using u3shroud for the base, vw3rms for the
        /// offset and vax3rms for the height. The U3, Vw3, Vax3, W3 and V3 labels take the places
        /// that the five inlet labels take.
        /// </summary>
        private void VelTriExit_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                float[] xpoints = new float[4], ypoints = new float[4];
                PointF[] p_ColOrigin = new PointF[4], p_ArrowOrigin = new PointF[4];

                float a, b, sf;

                Graphics g = e.Graphics;
                Pen p1 = Pens.Red, p2 = Pens.Black;
                float W1, H1, border;

                W1 = VelTriExit.Size.Width;
                border = 30;
                H1 = VelTriExit.Size.Height - 60;

                // calc pixels per m/s
                if (vw3rms < 0)
                    a = (W1 - 2 * border) / (u3shroud - vw3rms);
                else
                    a = (W1 - 2 * border) / (u3shroud);

                // As on the inlet side, the top border is the only vertical margin. At this scale
                // the apex reaches y = border.
                b = (H1 - 1 * border) / vax3rms;

                // scale to smallest value, most restricted axis
                if (b < a)
                    sf = b;
                else
                    sf = a;

                xpoints[0] = border; ypoints[0] = H1;	//origin point		
                xpoints[1] = border + sf * u3shroud; ypoints[1] = H1;
                xpoints[2] = border + sf * (u3shroud - vw3rms); ypoints[2] = H1;
                xpoints[3] = border + sf * (u3shroud - vw3rms); ypoints[3] = H1 - sf * vax3rms;

                // calc the points
                for (int i = 0; i < 4; i++)
                    p_ColOrigin[i] = new PointF(xpoints[i], ypoints[i]);

                p_ArrowOrigin[0] = new PointF(p_ColOrigin[0].X, p_ColOrigin[0].Y + 40);
                p_ArrowOrigin[1] = new PointF(p_ColOrigin[1].X, p_ColOrigin[1].Y + 40);

                p_ArrowOrigin[2] = new PointF(p_ColOrigin[2].X, p_ColOrigin[2].Y + 20);
                p_ArrowOrigin[3] = new PointF(p_ColOrigin[1].X, p_ColOrigin[1].Y + 20);

                // draw triangle
                g.DrawLine(p1, p_ColOrigin[0], p_ColOrigin[1]);
                g.DrawLine(p1, p_ColOrigin[2], p_ColOrigin[1]);
                g.DrawLine(p1, p_ColOrigin[2], p_ColOrigin[3]);
                g.DrawLine(p1, p_ColOrigin[0], p_ColOrigin[3]);
                g.DrawLine(p1, p_ColOrigin[1], p_ColOrigin[3]);

                // draw arrow
                g.DrawLine(p2, p_ArrowOrigin[0], p_ArrowOrigin[1]);
                g.DrawLine(p2, p_ArrowOrigin[0].X, p_ArrowOrigin[0].Y + 3, p_ArrowOrigin[0].X, p_ArrowOrigin[0].Y - 3);
                g.DrawLine(p2, p_ArrowOrigin[1].X, p_ArrowOrigin[1].Y + 3, p_ArrowOrigin[1].X, p_ArrowOrigin[1].Y - 3);

                g.DrawLine(p2, p_ArrowOrigin[2], p_ArrowOrigin[3]);
                g.DrawLine(p2, p_ArrowOrigin[2].X, p_ArrowOrigin[2].Y + 3, p_ArrowOrigin[2].X, p_ArrowOrigin[2].Y - 3);
                g.DrawLine(p2, p_ArrowOrigin[3].X, p_ArrowOrigin[3].Y + 3, p_ArrowOrigin[3].X, p_ArrowOrigin[3].Y - 3);

                // Labels are made visible on success because the catch block below hides them.
                vtsketchlblU3.Visible = true; vtsketchlblVw3.Visible = true; vtsketchlblVax3.Visible = true; vtsketchlblW3.Visible = true; vtsketchlblV3.Visible = true;
                vtsketchlblU3.Location = new System.Drawing.Point((int)(.5f * (p_ArrowOrigin[0].X + p_ArrowOrigin[1].X)) - 10, (int)(.5f * (p_ArrowOrigin[0].Y + p_ArrowOrigin[1].Y)) - 12);
                vtsketchlblVw3.Location = new System.Drawing.Point((int)(.5f * (p_ArrowOrigin[2].X + p_ArrowOrigin[3].X)) - 10, (int)(.5f * (p_ArrowOrigin[2].Y + p_ArrowOrigin[3].Y)) - 12);
                vtsketchlblVax3.Location = new System.Drawing.Point((int)(.5f * (p_ColOrigin[2].X + p_ColOrigin[3].X)), (int)(.5f * (p_ColOrigin[2].Y + p_ColOrigin[3].Y)));
                vtsketchlblW3.Location = new System.Drawing.Point((int)(.5f * (p_ColOrigin[0].X + p_ColOrigin[3].X)), (int)(.5f * (p_ColOrigin[0].Y + p_ColOrigin[3].Y)) - 15);
                vtsketchlblV3.Location = new System.Drawing.Point((int)(.5f * (p_ColOrigin[3].X + p_ColOrigin[1].X)), (int)(.5f * (p_ColOrigin[3].Y + p_ColOrigin[1].Y)) - 15);
            }
            catch
            {
                // On any failure the panel is wiped and the exit labels are hidden, the same as on
                // the inlet side.
                e.Graphics.Clear(Color.White);
                vtsketchlblU3.Visible = false; vtsketchlblVw3.Visible = false; vtsketchlblVax3.Visible = false; vtsketchlblW3.Visible = false; vtsketchlblV3.Visible = false;
            }
        }

        /// <summary>
        /// Each Leave handler in this run calls PopulateDataModel. The Enter-key handlers and form
        /// deactivation make the same call, so an edit is committed as soon as focus moves to
        /// another control.
        /// </summary>
        private void txtStagTemp_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        private void txtStagPressure_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        private void txtMassFlow_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        private void txtExpRatio_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        private void txtOmega_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        private void txtSpeedRatio_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        private void txtEfficiency_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        /// <summary>
        /// Radio buttons also commit on Leave, not on a checked-state change. A new choice
        /// therefore reaches the model once focus moves off the button.
        /// </summary>
        private void radioUserEfficiency_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        private void radioCorrelationEff_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        private void radioAir_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        private void radioAFR_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        private void txtAFR_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        private void radioFixed_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        private void txtCpUser_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        private void txtRUser_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        /// <summary>
        /// The zero-beta checkbox commits on Leave in the same way as the text boxes.
        /// </summary>
        private void chkZeroBetaInlet_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        private void radioInletBeta_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();

        }

        private void radioInletAlpha_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        private void txtBeta2User_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        private void radioExitBeta_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        private void radioExitAlpha_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }
        private void txtBeta3User_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        private void txtImpellerThickness_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        private void txtImpellerNumber_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

    
        private void txtShroudRatio_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        private void txtHubRatio_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        private void txtImpellerLengthUser_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        private void txtAlpha2User_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        private void txtAlpha3User_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        /// <summary>
        /// List controls commit when focus leaves them, not when the selection changes.
        /// </summary>
        private void etaCorrelList_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        private void roughList_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        private void txtClearRatioUser_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        private void txtClearUser_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        private void spanwiseDistributionList_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        private void txtEtaNozzle_Leave(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        /// <summary>
        /// Character 13 is the carriage return sent by Enter. Enter commits the form without moving
        /// focus, and setting Handled stops the text box from processing that key any further. All
        /// other keys pass through untouched.
        /// </summary>
        private void txtStagTemp_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                PopulateDataModel();
                e.Handled = true;
            }
        }
        private void txtStagPressure_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                PopulateDataModel();
                e.Handled = true;
            }
        }

        private void txtMassFlow_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                PopulateDataModel();
                e.Handled = true;
            }
        }
        private void txtExpRatio_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                PopulateDataModel();
                e.Handled = true;
            }
        }

        private void txtOmega_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                PopulateDataModel();
                e.Handled = true;
            }
        }
        private void txtSpeedRatio_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                PopulateDataModel();
                e.Handled = true;
            }
        }

        private void txtEfficiency_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                PopulateDataModel();
                e.Handled = true;
            }

        }
        /// <summary>
        /// The AFR, user Cp and user R boxes commit on Enter just like the operating-point fields
        /// above.
        /// </summary>
        private void txtAFR_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                PopulateDataModel();
                e.Handled = true;
            }
        }
        private void txtCpUser_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                PopulateDataModel();
                e.Handled = true;
            }
        }
        private void txtRUser_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                PopulateDataModel();
                e.Handled = true;
            }
        }

        /// <summary>
        /// The angle boxes for stations 2 and 3 commit on Enter as well.
        /// </summary>
        private void txtBeta2User_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                PopulateDataModel();
                e.Handled = true;
            }
        }
        private void txtBeta3User_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                PopulateDataModel();
                e.Handled = true;
            }
        }
        /// <summary>
        /// The impeller geometry boxes follow the same Enter-key pattern.
        /// </summary>
        private void txtImpellerThickness_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                PopulateDataModel();
                e.Handled = true;
            }
        }
        private void txtImpellerNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                PopulateDataModel();
                e.Handled = true;
            }
        }
        private void txtShroudRatio_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                PopulateDataModel();
                e.Handled = true;
            }
        }

        private void txtHubRatio_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                PopulateDataModel();
                e.Handled = true;
            }
        }
        private void txtImpellerLengthUser_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                PopulateDataModel();
                e.Handled = true;
            }
        }

        private void txtAlpha2User_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                PopulateDataModel();
                e.Handled = true;
            }
        }
        private void txtAlpha3User_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                PopulateDataModel();
                e.Handled = true;
            }
        }
        /// <summary>
        /// The clearance boxes and the nozzle efficiency box below also commit on Enter.
        /// </summary>
        private void txtClearRatioUser_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                PopulateDataModel();
                e.Handled = true;
            }
        }

        private void txtClearUser_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                PopulateDataModel();
                e.Handled = true;
            }
        }
        private void txtEtaNozzle_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                PopulateDataModel();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Calls the base class first so that Closed subscribers run, and only then disposes the
        /// form and its components.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {

            base.OnClosed(e);
            Dispose();
        }


        /// <summary>
        /// Losing activation commits the current inputs through the same PopulateDataModel call.
        /// </summary>
        private void GUIForm_Deactivate(object sender, EventArgs e)
        {
            PopulateDataModel();
        }

        private void GUIForm_Activated(object sender, EventArgs e)
        {
            // The read lock is held only while the title property is read. It is released at the
            // end of the using block, before PopulateGUI runs. The cast throws if the property
            // holds anything other than a string or null.
            using (((IReadLockContainer)context).ContainerReadLock(wbOperations.GetDataReference().Container))
            {
                Text = (string)context.Project.GetProperty(wbOperations.GetDataReference(), "VistaRTDTitle");
            }
            PopulateGUI();
            // When WillBeUpdated is true, results and sketches are left as they were. Otherwise
            // the results are repopulated and the three panels are refreshed.
            bool target = wbOperations.WillBeUpdated(context);
            if (!target)
            {
                
                PopulateResults();
                // Refresh repaints each panel at once, which raises its Paint event. For the two
                // triangle panels that redraws the triangles from the current velocity fields.
                SketchPanel.Refresh();
                VelTriIn.Refresh();
                VelTriExit.Refresh();
            }
        }

        /// <summary>
        /// Any wheel movement moves focus to ResultsPanel. The control that held focus raises its
        /// Leave event, so if it is one of the inputs above, its edit is committed.
        /// </summary>
        private void GUIForm_MouseWheel(object sender, MouseEventArgs e)
        {
            ResultsPanel.Focus();
        }

        /// <summary>
        /// New only repopulates the controls through PopulateGUI. Nothing is reset here.
        /// </summary>
        private void newToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            PopulateGUI();
        }
        private void openToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The dialog always opens in the user's personal documents folder.
                openCaseFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                DialogResult result = openCaseFileDialog.ShowDialog();
                if (result.Equals(DialogResult.OK))
                {
                    // Only an OK result repopulates the controls and switches to the aero tab. A
                    // cancelled dialog changes nothing.
                    PopulateGUI();
                    this.tabControl1.SelectTab(this.tabPageAero);
                }

            }
            catch (FormatException err)
            {
                MessageBox.Show(err.Message.ToString(), "VistaRTD: Input Data Format Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message.ToString(), "VistaRTD: Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

       
        private void caseToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Moving focus to the tab control first raises Leave on the focused input. That
                // commits any pending edit before the save dialog opens.
                tabControl1.Focus();
                saveCaseFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                DialogResult result = saveCaseFileDialog.ShowDialog();
            }
            catch (FormatException err)
            {
                MessageBox.Show(err.Message.ToString(), "VistaRTD: Input Data Format Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message.ToString(), "VistaRTD: Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Close runs OnClosing and then OnClosed, so the form is hidden before it is disposed.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // The form is hidden before the Closing handlers run, so the window disappears at once
            // whatever they decide.
            base.Hide();
            base.OnClosing(e);
        }

        /// <summary>
        /// The components container is disposed only when disposing is true, meaning the call came
        /// from Dispose rather than a finalizer. The base class is always disposed, whichever path
        /// is taken.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
