/*
 * Sends "#LOGIN MANAGER," then a space, then the user and password joined by ", ". CollectParams
 * takes both from the write-only properties, so they must be set before ExecuteCommand.
 */
namespace DalviLia.Command
{
    public class LoginManager : Command
    {
        private string user;

        public string User
        {
            set { user = value; }
        }
        private string password;

        public string Password
        {
            set { password = value; }
        }

        public LoginManager()
        {
            cmd_name = "#LOGIN MANAGER,";
            send_params_array = new string[2];
            receive_params_array = new string[1];
        }

        protected override void CollectParams()
        {
            send_params_array[0] = user;
            send_params_array[1] = password;
        }
    }
}
