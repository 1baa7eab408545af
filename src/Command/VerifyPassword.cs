namespace DalviLia.Command
{
    
    /// <summary>
    /// Class that implements the structure of the command that allows to verify a password during an upload session.
    /// </summary>
    public class VerifyPassword : Command
    {
        private string password;

        #region Set functions...
        public string Password
        {
            set
            {
                this.password = value;
            }
        }        
        #endregion Set functions

        /// <summary>
        /// Constructor. Construct the verify password command.
        /// </summary>
        public VerifyPassword()
        {
            // Set the command string...
            cmd_name = "VERIFYPASSWORD";            
            send_params_array = new string[1];
            // One answer slot. The result is not decoded into a field here.
            receive_params_array = new string[1];
        }

        protected override void CollectParams()
        {
            // Sent as null if Password was never set.
            send_params_array[0] = password;
        }
    }
}
