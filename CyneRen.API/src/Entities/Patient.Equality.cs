/*
 * Two Patient objects count as equal, and hash alike, whenever their PatientNumber matches, so
 * list lookups find a patient whatever its PatType.
 */
using System;

namespace CyneRen.API.Entities
{
    public partial class Patient
    {
        public override string ToString()
        {
            return string.Format("PatientNo: {0}", PatientNumber);
        }
        public override bool Equals(object obj)
        {
            var other = obj as Patient;

            if (other != null)
                return other.PatientNumber.Equals(PatientNumber);
            

            // Any argument that is not a Patient, including null, falls back to reference
            // equality.
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return this.PatientNumber.GetHashCode(); //overriding Equals requires overriding GetHashCode.
        }
    }
}
