namespace DalviLia.Command
{

    /// <summary>
    /// Reset default command.
    /// </summary>
    public class ResetDefault : Command
    {       
        /// <summary>
        /// Constructor. Construct the restore default command.
        /// </summary>
        public ResetDefault()
        {
            // Set the command string...
            cmd_name = "RESETDEFAULT";            
            // This class overrides neither CollectParams nor DecodeAns, so the send slot stays
            // unfilled and the answer is not decoded.
            send_params_array = new string[1];
            receive_params_array = new string[1];
        }
    }
}
