/*
 * Enumerates transform kinds as named constants numbered by position from zero, so inserting or
 * reordering members changes the underlying values of every member after that point.
 */
using System.Xml.Xsl;
using System.Xml.XPath;
using Evmeria.PrivoFen.Logging;
using CyneRen.API.Properties;

namespace CyneRen.API
{
    public enum TransformType
    {
        DEMOGRAPHICS,
        DEMOGRAPHICS_PATIENT,
        DEMOGRAPHICS_CURRENTSTATUS,
        CODED_RECORD,
        MEDICATION_ISSUES,
        MEDICATION_LOCATION,
        MEDICATION_LOCATION_TYPE,
        MEDICATION_DRUG_PREPARATION,
        CODED_EVENT,
        CODED_LOCATION,
        CODED_LOCATION_TYPE,
        CODED_CONSULTATION,
        GETMEDICALRECORD,
        ORGANISATION,
        APPOINTMENT

    }
}
