namespace DalviLia.Command
{
    public class FactoryResetDefault : Command
    {
        public FactoryResetDefault()
        {
            // No '#' or '*' prefix. The fixed parameter makes it go out as "RESETDEFAULT
            // bravano".
            cmd_name = "RESETDEFAULT";
            send_params_array = new string[1];
            send_params_array[0] = "bravano";
            receive_params_array = new string[1];
        }
    }
}
