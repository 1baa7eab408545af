namespace DalviLia.Command
{
    
    /// <summary>
    /// Class that implements the structure of the command which allows to start an upgrade process.
    /// </summary>
    public class UpgradeStart : Command
    {
        private string password;
        private string file_length;

        #region Set functions...
        public string Password
        {
            set
            {
                this.password = value;
            }
        }

        /// <summary>
        /// The length goes as text, so the caller decides the number format.
        /// </summary>
        public string File_length
        {
            set
            {
                this.file_length = value;
            }
        }
        #endregion Set functions

        /// <summary>
        /// Constructor. Construct the upgrade start command.
        /// </summary>
        public UpgradeStart()
        {
            // Set the command string...
            cmd_name = "UPGRADESTART";
            // Two slots, in order: password, then file length.
            send_params_array = new string[2];
            receive_params_array = new string[1];
        }
                
        protected override void CollectParams()
        {
            // Unset fields are sent as null.
            send_params_array[0] = password;
            send_params_array[1] = file_length;
        }
    }
}
