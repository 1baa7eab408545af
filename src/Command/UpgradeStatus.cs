/*
 * Represents the UPGRADESTATUS exchange, which sends the password set through a write-only
 * property and reads back five strings describing upgrade progress. CollectParams puts the
 * password in the only send slot, and DecodeAns copies the five reply values by position into
 * fields exposed by read-only properties.
 */
namespace DalviLia.Command
{
    using Common;
    using Debugging;
    using TcpConnect;
    
    /// <summary>
    /// Class that implements the structure of the command which allows to monitor the upgrade process.
    /// </summary>
    public class UpgradeStatus : Command
    {
        private string password;
        private string transfer_status;
        private string transfer_perc;
        private string installation_status;
        private string installation_perc;
        private string last_update;

        #region Set functions...
        public string Password
        {
            set
            {
                this.password = value;
            }
        }        
        #endregion Set functions

        #region Debugging strings...
        public string Transfer_status => transfer_status;

        public string Transfer_perc => transfer_perc;

        public string Installation_status => installation_status;

        public string Installation_perc => installation_perc;

        public string Last_update => last_update;
        #endregion

        /// <summary>
        /// Constructor. Construct the Upgrade status command.
        /// </summary>
        public UpgradeStatus() 
        {
            // Set the command string...
            cmd_name = "UPGRADESTATUS";            
            send_params_array = new string[1];
            // Five slots, matching indexes 0 to 4 read in DecodeAns; a shorter array would throw
            // there, since unlike GetVersion no exception is caught.
            receive_params_array = new string[5];
        }        

        protected override void CollectParams()
        {
            // If Password was never set, this slot holds null.
            send_params_array[0] = password;               
        }

        protected override void DecodeAns()
        {
            // The order is transfer status and percent, installation status and percent, then last
            // update.
            transfer_status = receive_params_array[0];
            transfer_perc = receive_params_array[1];
            installation_status = receive_params_array[2];
            installation_perc = receive_params_array[3];
            last_update = receive_params_array[4];            
        }        
    }
}
