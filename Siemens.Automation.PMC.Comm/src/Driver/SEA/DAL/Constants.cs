/*
 * Integer and string constants shared by the data-access classes, including the log-type codes
 * that the SysLogs getters pass as @LogType and the SPROCERROR and PARAMERROR messages used in
 * exceptions thrown by Trims and Users.
 */
namespace Siemens.Automation.PMC.Driver.SEA.DAL
{
    public class Constants
    {
        /// <summary>
        /// Same value as the -1 result from RunSP that Trims and Users treat as a failed stored
        /// procedure.
        /// </summary>
        public const int ERROR = -1;
		
		//database command constants
		public const int INSERT_COMMAND = 1;
		public const int UPDATE_COMMAND = 2;
		public const int DELETE_COMMAND = 3;
		public const int SELECT_COMMAND = 4;

		//output mode
		public const int ALL = 1000;
		public const int MINMAX = 1001;

		//alarm mode
		public const int RT = 1002;
		public const int SD = 1003;
		
		//Channel Assignment
		public const int SPECIFIC_DEVICEID = 1001;
		public const int SPECIFIC_ALARMIDS = 1002;

		public const int NOT_DEFAULT = 0;
		public const int DEFAULT = 1;
		public const int FACTORY = 2;
		public const int TEMPLATES = 3;

		public const int ALARMLOG = 1;
		public const int SYSEVENTLOG = 2;
		public const int SECURITYLOG = 3;

		public const int BILLINGREPORT = 1;
		public const int LAREPORT = 2;
		public const int ADHOCREPORT = 3;

		public const int PROCESSEXITTIME = 120000;

		public const string SPROCERROR = "operation Failed in SPROC";
		public const string PARAMERROR = "Wrong input parameters";

		public const int UNIQUE_CONSTRAINT_ERROR = 2627; //needs to match value in the sprocs

		//mscomm defaults
		public const int MAXCOMMTIME = 120;

        //Time Constants for Backup
        public const string MINDATE = "1/1/1900";
        public const string MAXDATE = "1/1/4900";

       //MSDE database size
		public const double MSDE_SIZE = 2000000000;

        public const int CURDBVERSION = 2;
        public const int PREVDBVERSION = 1;

    };
}
