/*
 * Represents the GETPASSWORDSTATUS exchange, which reads back two numeric strings and combines
 * them in Pw_flag into one yes/no answer.
 */
namespace DalviLia.Command
{
    
    /// <summary>
    /// Get password status command.
    /// </summary>
    public class GetPasswordStatus : Command
    {
        private string pw_enable;
        private string pw_valid;

        #region Debugging strings
        public string Pw_enable => pw_enable;

        public string Pw_valid => pw_valid;
        #endregion Debugging strings
        
        #region public field
        public bool Pw_flag
        {
            get
            {
                // True when pw_enable parses to zero or pw_valid parses to nonzero; e.g. enable
                // "1" with valid "0" gives false, while enable "0" gives true whatever valid
                // holds. The | operator evaluates both sides, so both strings are always parsed,
                // and text that is not a number from 0 to 255 throws.
                return (!System.Convert.ToBoolean(System.Convert.ToByte(pw_enable))) | (System.Convert.ToBoolean(System.Convert.ToByte(pw_valid)));
            }
        }
        #endregion

        /// <summary>
        /// Constructor. Construct the get password status command.
        /// </summary>
        public GetPasswordStatus() 
        {
            // Set the command string...
            cmd_name = "GETPASSWORDSTATUS";            
            send_params_array = new string[1];
            receive_params_array = new string[2];
        }

        protected override void DecodeAns()
        {
            pw_enable = receive_params_array[0];
            pw_valid = receive_params_array[1];
        }
    }
}
