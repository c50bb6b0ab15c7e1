/*
 * Holds a doctor's name, mobile number and email, all strings.
 */
namespace TorroTo
{
    public class DoctorsList
    {
        public string DoctorName { get; set; }
        public string DoctorMobile { get; set; }
        public string DoctorEmail { get; set; }
    }
}
