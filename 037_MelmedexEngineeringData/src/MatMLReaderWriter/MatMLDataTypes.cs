#region Using
using System;
#endregion

namespace Melmedex.EngineeringData.MatMLReaderWriter
{
  #region Delegate Declarations
  #region Data Munger Methodology Delegates
  /// <summary>
  /// A threadable method that is running on an independent thread.  This method is not allowed to interact 
  /// with the various load data.
  /// </summary>
  /// <param name="workItemData">Parameter and result data to run the method.</param>
  public delegate void ThreadSafeWorkItem(MatMLThreadSafeWorkItemData workItemData);

  /// <summary>
  /// A delegate used to store the start method of a list of methods that will run independently of one another in independent threads.
  /// </summary>
  /// <param name="data">Data that will be passed to the UI thread</param>
  public delegate void ThreadedLoadDataStart(MatMLThreadableDataBase data);
  #endregion
  #endregion
}
