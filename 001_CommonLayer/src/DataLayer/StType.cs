namespace DataLayer
{
    /// <summary>
    /// Kind of a command: Store, Procedure, Spro and sps return rows; NonQuery and sp do not.
    /// </summary>
    public enum StType
    {
        Store,
        Procedure,
        Spro,
        sps,
        NonQuery,
        sp
    }
}
