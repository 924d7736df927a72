namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
  using Brimeto.Solvarix.Core.Model.Interfaces;
  /// <summary>
  /// Holder for connection information used to sync with the Cloud and update management information.
  /// </summary>
  public class ConnectInfo : IConnectInfo
  {
    #region Member variables 

    private string m_sWorkOrderRemoteID;
    private string m_sFileID;

    #endregion

    #region Properties

    /// <summary>
    /// This is the work order file Cloud ID
    /// </summary>
    public string WorkOrderRemoteId
    {
      get { return m_sWorkOrderRemoteID; }
      set { m_sWorkOrderRemoteID = value; }
    }

    /// <summary>
    /// This is the file Cloud ID
    /// </summary>
    public string FileId
    {
      get { return m_sFileID; }
      set { m_sFileID = value; }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Performs a deep copy from another instance to this instance.
    /// </summary>
    /// <param name="other">The object to be copied from</param>
    public void Copyfrom(IConnectInfo other)
    {
      // Strings are immutable, so copying the references is enough to leave the two instances
      // independent.
      WorkOrderRemoteId = other.WorkOrderRemoteId;
      FileId = other.FileId;
    }

    /// <summary>
    /// Sets all internal strings to empty.
    /// </summary>
    public void Empty()
    {
      WorkOrderRemoteId = string.Empty;
      FileId = string.Empty;
    }

    /// <summary>
    /// Indicates if either of the identifiers is empty
    /// </summary>
    public bool IsEmpty => WorkOrderRemoteId == string.Empty || FileId == string.Empty;

    #endregion

    #region Constructors

    /// <summary>
    /// Creates default (empty) instance.
    /// </summary>
    public ConnectInfo()
    {
      // The default constructor starts with empty strings rather than null, so IsEmpty reports
      // true for a new instance.
      WorkOrderRemoteId = string.Empty;
      FileId = string.Empty;
    }

    /// <summary>
    /// Creates instance based on passed parameters.
    /// </summary>
    /// <param name="workOrderRemoteID">Remote ID of work order</param>
    /// <param name="fileID">File ID (Cloud ID) of file</param>
    public ConnectInfo(string workOrderRemoteID, string fileID)
    {
      // The values are stored as given, without any check, so null can come in through this
      // constructor.
      WorkOrderRemoteId = workOrderRemoteID;
      FileId = fileID;
    }
    #endregion
  }
}
