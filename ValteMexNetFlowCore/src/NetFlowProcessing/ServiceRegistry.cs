using System;
using System.Globalization;
using System.IO;
using ValteMex.NetFlow.Core.NetFlowProcessing.NetFlowDS;

namespace ValteMex.NetFlow.Core.NetFlowProcessing
{
    /// <summary>
    /// Port-to-application names kept in a capture's data store, or in a plain file of
    /// "Port,Protocol,ServiceName" lines under a header line.
    /// </summary>
    public class ServiceRegistry : IServiceRegistry
    {
        private readonly INetFlowDataStore _store;
        private readonly string _file;

        public ServiceRegistry(INetFlowDataStore store)
        {
            _store = store;
            Data = store.ServicePortsDAL.GetServices();
            Data.AcceptChanges();
        }

        /// <summary>
        /// Reads the file, or the well-known ports of DefaultFile while the file does not exist;
        /// Save writes the file.
        /// </summary>
        public ServiceRegistry(string file)
        {
            _file = file;
            Data = new ServicePortsTable();
            string source = File.Exists(file) ? file : DefaultFile;
            if (File.Exists(source))
                Read(source);
            Data.AcceptChanges();
        }

        /// <summary>
        /// The well-known service ports shipped beside this assembly.
        /// </summary>
        public static string DefaultFile
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(ServiceRegistry).Assembly.Location), "ServicePorts.csv"); }
        }

        public ServicePortsTable Data { get; private set; }

        public void Save()
        {
            if (_store != null)
            {
                _store.ServicePortsDAL.SaveServices(Data);
            }
            else
            {
                using (StreamWriter writer = new StreamWriter(_file))
                {
                    writer.WriteLine("Port,Protocol,ServiceName");
                    foreach (ServicePortsInfo row in Data)
                        writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", row.Port, row.Protocol, row.ServiceName));
                }
            }
            Data.AcceptChanges();
        }

        private void Read(string file)
        {
            string[] lines = File.ReadAllLines(file);
            Data.BeginLoadData();
            for (int i = 1; i < lines.Length; i++)
            {
                string[] fields = lines[i].Split(new[] { ',' }, 3);
                if (fields.Length == 3)
                    Data.AddServicePortsInfo(int.Parse(fields[0], CultureInfo.InvariantCulture),
                                             int.Parse(fields[1], CultureInfo.InvariantCulture), fields[2].Trim());
            }
            Data.EndLoadData();
        }
    }
}
