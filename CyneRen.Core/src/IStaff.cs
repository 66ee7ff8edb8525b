/*
 * Describes a staff member through identifiers, name, professional codes, contract start, email
 * and role references, all held as strings.
 */
namespace CyneRen.Core
{
    /// <summary>
    /// PCSUser, ActiveALTATECUser, Scripts and Consulter are strings rather than bools, so any yes/no
    /// meaning rests on the text stored.
    /// </summary>
    public interface IStaff
    {
        string DBID { get; set; }            
        string RefID { get; set; }            
        string GUID { get; set; }            
        string Mnemonic { get; set; }        
        string PCSUser { get; set; }         
        string ActiveALTATECUser { get; set; }  
        string Title { get; set; }           
        string FirstNames { get; set; }      
        string LastName { get; set; }        
        string CategoryDescription { get; set; } 
        string NationalCode { get; set; }        
        string PrescriptionCode { get; set; }    
        string GmcCode { get; set; }             
        string Scripts { get; set; }             
        string Consulter { get; set; }           
        /// <summary>
        /// ContractStart is a string, so any date format is left to whoever sets and reads it.
        /// </summary>
        string ContractStart { get; set; }       
        string Email { get; set; }               
        /// <summary>
        /// RoleDBID and RoleLocationID are plain strings, so the interface cannot check that they
        /// name an existing role or location.
        /// </summary>
        string RoleDBID { get; set; }            
        string RoleLocationID { get; set; }

        string ToString();
    }
}
