namespace Melmedex.ACT.WorkBench
{
    public partial class NativeManager
    {
        /// <summary>
        /// The state of the extensions as a string. The project saves it as a buffer
        /// (SaveToBuffer/LoadFromBuffer), as the general manager does, so this form is not used.
        /// </summary>
        public string SaveToString()
        {
            throw new System.NotSupportedException();
        }

        public void LoadFromString(string buffer)
        {
            throw new System.NotSupportedException();
        }
    }
}
