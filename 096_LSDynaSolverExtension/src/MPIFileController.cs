/*
 * Lets the user pick a file through an open-file dialog and stores the chosen path as a solver
 * property's value; activation, apply and validate each run the same dialog, and cancel does
 * nothing.
 */
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.UI.Toolkit;
using System.IO;

namespace LSDynaSolverExtension
{
    public class MPIFileController : SolverPropertySimpleControllerObjBase
    {
        public MPIFileController(IMechanicalExtAPI api, IUserSolver solver, ISimProperty property) : base(api, solver, property)
        {
        }

        public override void onactivate(IUserObject entity, ISimProperty prop)
        {
            AddMPIFile(prop);
        }

        private static void AddMPIFile(ISimProperty prop)
        {

            string filename = (string)(prop.Value ?? "");
            string path = Path.GetFileName(filename);

            // The dialog opens in the current value's folder; an empty value, or one whose
            // file-name part is empty, starts it at c:\ instead.
            string folder = !string.IsNullOrEmpty(path) ? Path.GetDirectoryName(filename) : @"c:\";

            if (FileDialog.ShowOpenDialog(null, folder, "MPI files (*.mpifile)|*.k|All files (*.*)|*.*", FileDialogInteractionMode.None, out path) == DialogResult.OK)
            {
                // Only an OK result overwrites the value, so a dismissed dialog keeps the earlier
                // path.
                prop.Value = path;
            }
        }


        public void onapply(IMechanicalUserSolver entity, ISimProperty prop)
        {
            AddMPIFile(prop);
        }

        public void oncancel(IMechanicalUserSolver entity, ISimProperty prop)
        {
        }

        public void onvalidate(IMechanicalUserSolver entity, ISimProperty prop)
        {
            AddMPIFile(prop);
        }
    }
}
