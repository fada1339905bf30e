using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CredentialSetManagerExample
{
    /// <summary>
    /// Plays the COM host of CredentialSetManager: creates Interop.ProxyForm, calls the member named on the
    /// command line with the arguments that follow, and prints what comes back. Calls on the same form can
    /// be chained with "+", e.g. SetTitle Devices + ShowSNMPCredentialsDialog.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            MethodInfo[] members = typeof(Interop.ProxyForm).GetMethods().Where(m => m.DeclaringType == typeof(Interop.ProxyForm)).ToArray();
            if (args.Length == 0)
            {
                Console.WriteLine("usage: CredentialSetManagerExample Member [arguments] [+ Member [arguments]]...");
                foreach (MethodInfo member in members)
                {
                    Console.WriteLine("  {0} {1}", member.Name, string.Join(" ", member.GetParameters().Select(p => p.Name)));
                }
                return 1;
            }
            var proxy = new Interop.ProxyForm();
            var call = new List<string>();
            foreach (string word in args.Concat(new[] { "+" }))
            {
                if (word != "+")
                {
                    call.Add(word);
                    continue;
                }
                MethodInfo method = members.First(m => m.Name == call[0] && m.GetParameters().Length == call.Count - 1);
                object[] arguments = method.GetParameters().Select((p, i) => Convert.ChangeType(call[i + 1], p.ParameterType)).ToArray();
                object result = method.Invoke(proxy, arguments);
                string[] values = result as string[];
                if (values != null)
                {
                    result = "[" + string.Join(", ", values.Take(Array.FindLastIndex(values, v => v != null) + 1).Select(v => v ?? "(null)")) + "]";
                }
                Console.WriteLine("{0}: {1}", call[0], method.ReturnType == typeof(void) ? "done" : result ?? "(null)");
                call.Clear();
            }
            return 0;
        }
    }
}
