namespace CyneRen.API.Entities
{
    public class Patient
    {
        private int m_number;
        private PatientType m_PatType;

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

        public override bool Equals(object obj)
        {

            // Two patients are equal when their numbers match; PatType is ignored, and null or any
            // non-Patient object gives false.
            return ((obj is Patient) && m_number == ((Patient)obj).m_number);
        }
    }
}
