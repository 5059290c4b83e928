namespace CanApi2Function
{
    /// <summary>
    /// This delegate defines the event handler for can data receiving.
    /// </summary>
    public delegate void CanDataReceive(CanApi2.TCANMsg msg);
}
