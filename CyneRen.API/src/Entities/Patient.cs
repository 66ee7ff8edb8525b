/*
 * Holds a patient's number, fixed at construction, and a type that can be reassigned. Hashing uses
 * only the number, so setting PatType does not disturb a patient stored in a dictionary or hash
 * set.
 */
namespace CyneRen.API.Entities
{
    public partial class Patient
    {
        private int m_number;
        private PatientType m_PatType;

        /// <summary>
        /// PatType stays at the enum's default value.
        /// </summary>
        public Patient(int number)
        {
            m_number = number;
        }
        public Patient(int number, PatientType patType)
        {
            m_number = number;
            m_PatType = patType;
        }

        public int PatientNumber
        {
            get
            {
                return m_number;
            }
        }

        public PatientType PatType
        {
            get
            {
                return m_PatType;
            }
            set
            {
                m_PatType = value;
            }
        }
    }
}
