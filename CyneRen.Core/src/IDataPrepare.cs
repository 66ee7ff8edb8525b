/*
 * Pairs one preparation step with the six record lists it works on; the interface does not say
 * whether PrepareData fills them or reads them.
 */
using System.Collections.Generic;

namespace CyneRen.Core
{
    public interface IDataPrepare
    {
        void PrepareData();

        List<IPatient> Patients { get; set; }
        List<IConsultation> Consultations { get; set; }
        List<IEvent> Events { get; set; }
        List<IIssue> Issues { get; set; }

        List<ILocation> Locations { get; set; }        
        List<ILocationType> LocationTypes { get; set; }
    }
}
