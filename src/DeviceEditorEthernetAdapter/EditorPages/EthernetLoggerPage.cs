/*
 * Decides which connectors get an event-logger page filter and which log entries that filter
 * shows. CreateLoggerPageFilter returns a filter only for connectors whose ModuleType equals
 * ETHERNET_TYPE and whose host parameter 805306369 parses as the boolean true; every other
 * connector gets null. The filter reads the connector's instance ID once, when it is built, and
 * then accepts only entries with CmpID 0x10F0 whose ErrorID equals that instance.
 */
using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.DeviceEditor;
using PELTELOR.ElreVia.DeviceObject;
using PELTELOR.ElreVia.Core.Online;
using PELTELOR.ElreVia.Core.Logging;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter.EditorPages
{
    [TypeGuid("{32b3001f-e6fb-4348-835e-ac34cb33f7b0}")]
    class EthernetLoggerPage : ILoggerPageFilterFactory
    {
        /// <summary>
        /// Module type of the Ethernet adapter
        /// </summary>
        int ETHERNET_TYPE = 0x6f;

        /// <summary>
        /// Creates a ILoggerPageFilter for Ethernet connectors whose event logger is enabled
        /// </summary>
        public ILoggerPageFilter CreateLoggerPageFilter(IConnector connector)
        {
            if (connector.ModuleType == ETHERNET_TYPE)
            {
                bool bEthernetLogger = false;
                // A missing parameter, or a value that bool.TryParse rejects such as "yes", leaves
                // bEthernetLogger false, so no filter is created.
                if (connector.HostParameterSet.Contains(805306369)
                    && bool.TryParse(((IDataElement)connector.HostParameterSet.GetParameter(805306369)).Value, out bEthernetLogger) == true && bEthernetLogger == true)
                    return new EtherNetLoggerFilter(connector);
            }
            return null;
        }

        internal class EtherNetLoggerFilter : ILoggerPageFilter
        {
            uint _uiInstance = uint.MaxValue;
            /// <summary>
            /// The connector must also implement IIoProvider, or the cast throws
            /// InvalidCastException; only the instance ID is kept and the interface ID is
            /// discarded.
            /// </summary>
            public EtherNetLoggerFilter(IConnector con)
            {
                uint uiInterfaceID, uiInstanceID;
                ((IIoProvider)con).GetModuleAddress(out uiInterfaceID, out uiInstanceID);
                _uiInstance = uiInstanceID;
            }

            public bool ShowLoggerEntry(ILoggerEntries loggerEntry)
            {
                // The instance is matched against ErrorID: with instance 5, only 0x10F0 entries
                // whose ErrorID is 5 are shown.
                if (loggerEntry.CmpID == 0x10F0 && loggerEntry.ErrorID == _uiInstance)
                    return true;
                return false;
            }
        }
    }
}
