namespace Model.JsonClass
{
    /// <summary>
    /// Stock taken out of a warehouse, sent by a phone as JSON (the fields of UpdateP; the
    /// price is not read).
    /// </summary>
    public class UpdatePFZ : UpdateP
    {
    }
}
