namespace DalviLia.Command
{

    /// <summary>
    /// Get server command.
    /// </summary>
    public class GetServer : Command
    {
        private string server_address;
        private string server_port;

        #region Debugging strings...
        public string Server_address => server_address;

        public string Server_port => server_port;
        #endregion Debug strings        

        /// <summary>
        /// Constructor. Construct the get server command.
        /// </summary>
        public GetServer()
        {
            // Set the command string...
            cmd_name = "GETSERVER";            
            send_params_array = new string[1];
            // Two slots read by position: address, then port. The port stays text and is not
            // parsed here.
            receive_params_array = new string[2];
        }

        protected override void DecodeAns()
        {
            // Fields stay null until an answer is decoded.
            server_address = receive_params_array[0];
            server_port = receive_params_array[1];
        }
    }
}
