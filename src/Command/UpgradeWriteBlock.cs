namespace DalviLia.Command
{
    
    /// <summary>
    /// Class that implements the structure of the command used to send a chunk of a file.
    /// </summary>
    public class UpgradeWriteBlock : Command
    {
        private string password;
        private string file_segment;

        #region Set functions...
        public string Password
        {
            set
            {
                this.password = value;
            }
        }

        /// <summary>
        /// The segment goes as a string, so any encoding of the binary chunk is the caller's job.
        /// </summary>
        public string File_segment
        {
            set
            {
                this.file_segment = value;
            }
        }        
        #endregion Set functions

        /// <summary>
        /// Constructor. Construct the Upgrade write block command.
        /// </summary>
        public UpgradeWriteBlock()
        {
            // Set the command string...
            cmd_name = "UPGRADEWRITEBLOCK";            
            // Two slots, in order: password, then the segment.
            send_params_array = new string[2];
            receive_params_array = new string[1];
        }        

        protected override void CollectParams()
        {
            send_params_array[0] = password;
            // Unset fields are sent as null.
            send_params_array[1] = file_segment;
        }
    }
}
