/*
 * Runs one command-answer exchange over the shared TcpCom connection. ExecuteCommand calls
 * SendCommand, then ReceiveAns, then DecodeAns only if the answer succeeded. Each subclass sets
 * cmd_name and sizes the parameter arrays in its constructor. It overrides CollectParams to fill
 * the send parameters just before sending, and DecodeAns to read fields out of
 * receive_params_array. An error answer leaves DecodeAns uncalled and stores its text in
 * generated_error.
 */
using System;
using System.Linq;
using DalviLia.TcpConnect;
using DalviLia.Debugging;
using System.Runtime.CompilerServices;
using DalviLia.Common;

namespace DalviLia.Command
{
    public abstract class Command
    {
        protected string cmd_name;
        protected string answer;
        protected string[] send_params_array;
        protected string[] receive_params_array;
        protected string generated_error = "NONE";

        public string Generated_error
        {
            get { return generated_error; }
        }

        protected string initiator = "OK ";

        public string Initiator
        {
            get { return initiator; }
            set { initiator = value; }
        }

        private bool isBridge;

        public bool IsBridge
        {
            get { return isBridge; }
            set { isBridge = value; }
        }

        public Command()
        {
        }

        /// <summary>
        /// Synchronized on a static method locks on the type, so two threads cannot interleave one
        /// command's send with another command's receive on the same connection.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static bool ExecuteCommand(Command obj)//Questo è quelli che gestisce la sequenzialità atomica di una intera coppia comando risposta
        {
            // The StartsWith check stops a reused bridged command from getting a second prefix:
            // "#GETVERSION" becomes "BRIDGE #GETVERSION" once and stays that way on later runs.
            if(obj.IsBridge && !obj.cmd_name.StartsWith(Configuration.Config.bridgeCmdTag + " "))
                obj.cmd_name = Configuration.Config.bridgeCmdTag + " " + obj.cmd_name;

            obj.SendCommand();
            bool rx = obj.ReceiveAns();
            if (rx)
                obj.DecodeAns();
            return rx;
        }

        protected void SendCommand()
        {
            string sendCommand;

            CollectParams();
            // Only the first slot decides. A null or empty first parameter sends the bare name,
            // such as "#LISTDEVICE" plus the terminator. Otherwise the name, a space and all
            // parameters joined by ", " are sent.
            if (!String.IsNullOrEmpty(send_params_array[0]))
            {
                string paramsStr = String.Join(", ", send_params_array);
                sendCommand = cmd_name + " " + paramsStr + TcpCom.Terminator;
            }
            else
                sendCommand = cmd_name + TcpCom.Terminator;

            Debugger.ManageEvent("Command sent: " + sendCommand.TrimEnd('\r', '\n'), (int)Debugger.EventID.COMMAND_RESULTS, "SendCommand");
            TcpCom.SendMessage(sendCommand);
        }

        protected bool ReceiveAns()
        {
            answer = TcpCom.ReceiveMessage();
            // An empty reply returns false without touching generated_error, so that field still
            // holds the result of the previous exchange.
            if (String.IsNullOrEmpty(answer))
                return false;
            answer = answer.Replace(TcpCom.Terminator, "");
            if (answer.Contains("ERROR"))
            {
                generated_error = answer;
                Debugger.ManageEvent("Answer to command " + this.GetType().Name.ToUpper() + ": " + answer.TrimEnd('\r', '\n'), (int)Debugger.EventID.COMMAND_RESULTS_ERROR, "ReceiveAns");
                return false;
            }
            generated_error = "NONE";
            // This replaces the array sized in the constructor, so its length follows the number
            // of commas in the answer. StrSplit also removes "OK" from the first field and trims
            // leading spaces.
            receive_params_array = UtilityMethods.StrSplit(answer, ',');
            Debugger.ManageEvent("Answer to command " + this.GetType().Name.ToUpper() + ": " + answer.TrimEnd('\r', '\n'), (int)Debugger.EventID.COMMAND_RESULTS, "ReceiveAns");

            return true;
        }

        protected virtual void CollectParams() { }
        protected virtual void DecodeAns() { }

    }
}
