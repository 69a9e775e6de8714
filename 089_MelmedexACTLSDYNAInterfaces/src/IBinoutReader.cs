namespace Melmedex.ACTLSDYNA.Interfaces
{
    /// <summary>
    /// Interface for binout reading
    /// </summary>
    public interface IBinoutReader
    {
        /// <summary>
        /// Closes the reader
        /// </summary>
        void Close();

        /// <summary>
        /// Return the available branches 
        /// </summary>
        /// <returns></returns>
        string[] GetBranch();

        /// <summary>
        /// Gets the available components to the selected branch
        /// </summary>
        /// <returns></returns>
        string[] GetComponent();

        /// <summary>
        /// Get the available ids of the current branch
        /// </summary>
        /// <returns></returns>
        uint[] GetId();

        /// <summary>
        /// Gets the x-values of the current curve
        /// </summary>
        /// <returns></returns>
        double[] GetXArray();

        /// <summary>
        /// Gets the y-values of the current curve
        /// </summary>
        /// <returns></returns>
        double[] GetYArray();

        /// <summary>
        /// Sets the given branch
        /// </summary>
        /// <param name="branch"></param>
        /// <returns>=true on success, otherwise false</returns>
        bool SetBranch(string branch);

        /// <summary>
        /// Sets the given component
        /// </summary>
        /// <param name="comp"></param>
        /// <returns>=true on success, otherwise false</returns>
        bool SetComponent(string comp);

        /// <summary>
        /// Sets the given id
        /// </summary>
        /// <param name="id"></param>
        /// <returns>=true on success, otherwise false</returns>
        bool SetId(string id);

        /// <summary>
        /// Sets the given id
        /// </summary>
        /// <param name="id"></param>
        /// <returns>=true on success, otherwise false</returns>
        bool SetId(uint id);

        /// <summary>
        /// Sets the given id
        /// </summary>
        /// <param name="id"></param>
        /// <param name="master">=true master, =false slave</param>
        /// <returns>=true on success, otherwise false</returns>
        bool SetId(uint id, bool master);
    }
}
