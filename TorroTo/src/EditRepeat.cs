namespace TorroTo
{
    /// <summary>
    /// A repeat sample's record before it was re-keyed; it has the columns of PatientMaster.
    /// </summary>
    public class EditRepeat : PatientMaster
    {
    }
}
