/*
 * Holds the settings for launching one external process: a set of string properties with no logic,
 * plus a ProcessStartInfo that is created with the instance and cannot be replaced.
 * IceLauncher.LaunchProduct passes that ProcessStartInfo to the connector's Run. Run and Start
 * then change the same object in place: they prepend connection arguments and set UseShellExecute
 * and WindowStyle. The string properties are plain get/set pairs with no validation, and every one
 * of them starts as null.
 */
using System.Diagnostics;

namespace Melmedex.IceUtils
{
    public class ContainerInfo
    {
        /// <summary>
        /// Shared by reference with the connector on each launch, so any change Run or Start makes
        /// to its Arguments or flags stays on this object after the call.
        /// </summary>
        private ProcessStartInfo _startInfo = new ProcessStartInfo();
        private string _magicKey;
        private string _systemName;
        private string _setupContainerName;
        private string _solutionContainerName;
        private string _namespaceName;
        private string _setupContainerType;
        private string _solutionContainerType;
        private string _setupCellName;
        private string _solutionCellName;
        private string _solutionCellTemplateName;
        private string _imageName;
        private string _setupCellTemplateName;
        private string _systemTemplateName;
        private string _toolboxGroup;
        private string _category;
        private string _abbreviation;

        public string Abbreviation
        {
            get { return this._abbreviation; }
            set { this._abbreviation = value; }
        }

        public string MagicKey
        {
            get { return this._magicKey; }
            set { this._magicKey = value; }
        }

        public string SystemName
        {
            get { return this._systemName; }
            set { this._systemName = value; }
        }

        public string SetupContainerName
        {
            get { return this._setupContainerName; }
            set { this._setupContainerName = value; }
        }

        public string SolutionContainerName
        {
            get { return this._solutionContainerName; }
            set { this._solutionContainerName = value; }
        }

        public string NamespaceName
        {
            get { return this._namespaceName; }
            set { this._namespaceName = value; }
        }

        public string SetupContainerType
        {
            get { return this._setupContainerType; }
            set { this._setupContainerType = value; }
        }

        public string SolutionContainerType
        {
            get { return this._solutionContainerType; }
            set { this._solutionContainerType = value; }
        }

        public string SetupCellName
        {
            get { return this._setupCellName; }
            set { this._setupCellName = value; }
        }

        public string SolutionCellName
        {
            get { return this._solutionCellName; }
            set { this._solutionCellName = value; }
        }

        public string SolutionCellTemplateName
        {
            get { return this._solutionCellTemplateName; }
            set { this._solutionCellTemplateName = value; }
        }

        public string ImageName
        {
            get { return this._imageName; }
            set { this._imageName = value; }
        }

        public string SetupCellTemplateName
        {
            get { return this._setupCellTemplateName; }
            set { this._setupCellTemplateName = value; }
        }

        public string SystemTemplateName
        {
            get { return this._systemTemplateName; }
            set { this._systemTemplateName = value; }
        }

        public string ToolboxGroup
        {
            get { return this._toolboxGroup; }
            set { this._toolboxGroup = value; }
        }

        public string Category
        {
            get { return this._category; }
            set { this._category = value; }
        }

        /// <summary>
        /// There is no setter, so callers set FileName, Arguments and the other fields through the
        /// returned object rather than by assigning a new one.
        /// </summary>
        public ProcessStartInfo ProcessStartInfo
        {
            get { return this._startInfo; }
        }
    }
}
