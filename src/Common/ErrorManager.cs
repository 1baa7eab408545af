using System.Runtime.CompilerServices;
using DalviLia.Debugging;

namespace DalviLia.Common
{
    public static class ErrorManager
    {

        /// <summary>
        /// CallerMemberName fills in caller automatically, so callers pass only the error text.
        /// </summary>
        public static void ErrorMgt(string error, [CallerMemberName] string caller = "") //Costruisco un modulo di gestione degli errori per ogni chiamante
        { 

            Debugger.ManageEvent("Error received "+error,(int)Debugger.severity.error, caller);
        }
    }
}
