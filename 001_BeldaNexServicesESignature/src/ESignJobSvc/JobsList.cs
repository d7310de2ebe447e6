/*
 * Holds the job service's job list as a DataSet with a single table whose thirty columns are all
 * typed as string and are built from one fixed name array. The constructor creates that table and
 * adds it to Tables, and the GetEsignJobListv2 property returns the same instance, so code reading
 * the DataSet's tables and code using the property see one table.
 */
namespace BeldaNex.Services.ESignature.ESignJobSvc {
    using System.Data;
    
    
    /// <summary>
    /// The service's job list: one table, GetEsignJobListv2, whose thirty columns JobListReader
    /// reads by position.
    /// </summary>
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class JobsList : System.Data.DataSet {
        
        /// <summary>
        /// Created once in the constructor and never replaced afterwards.
        /// </summary>
        private GetEsignJobListv2DataTable tableGetEsignJobListv2;
        
        public JobsList() {
            this.DataSetName = "JobsList";
            this.tableGetEsignJobListv2 = new GetEsignJobListv2DataTable();
            this.Tables.Add(this.tableGetEsignJobListv2);
        }
        
        public GetEsignJobListv2DataTable GetEsignJobListv2 {
            get {
                return this.tableGetEsignJobListv2;
            }
        }
        
        [System.Serializable()]
        public partial class GetEsignJobListv2DataTable : System.Data.DataTable {
            
            /// <summary>
            /// Column names by position; the positions JobListReader does not read are left blank.
            /// </summary>
            public static readonly string[] ColumnNames = new string[] {
                    "job_id", "job_name", "column2", "job_priority", "job_priority_setter", "Status", "Length",
                    "Reference", "column8", "Department", "st_user_first_name", "st_user_last_name",
                    "Date_Created", "status_job_name", "jfid_xref_id", "column15", "jfid_xref_file_id",
                    "jfid_xref_format_id", "column18", "column19", "column20", "column21", "column22",
                    "column23", "column24", "column25", "column26", "column27", "column28",
                    "jfid_xref_create_date"};
            
            public GetEsignJobListv2DataTable() : 
                    base("GetEsignJobListv2") {
                // Columns are added in array order, so each column's index equals its position in
                // ColumnNames; inserting, removing or reordering a name shifts every later index
                // that positional readers depend on.
                foreach (string name in ColumnNames) {
                    this.Columns.Add(name, typeof(string));
                }
            }
        }
    }
}
