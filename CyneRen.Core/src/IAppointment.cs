namespace CyneRen.Core
{
    /// <summary>
    /// Marks an appointment record. Nothing calls a member through it.
    /// </summary>
    public interface IAppointment
    {
    }
}
