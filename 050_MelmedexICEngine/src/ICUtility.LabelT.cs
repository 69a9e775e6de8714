namespace Melmedex.ICEngine
{
    public partial class ICUtility
    {
        /// <summary>The kind of combo box UtilityClass.GetCombo makes: a plain one for LABEL (flag 0).</summary>
        public enum LabelT
        {
            LABEL = 0
        }
    }
}
