using System;
using System.Collections.Generic;
using System.IO;
using PELTELOR.ElreVia.Core.Online;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Adapters
{
	/// <summary>
	/// Asks a PLC's online device for its network adapters. Request: the most adapters wanted
	/// (ushort). Reply: a count (ushort), then per adapter its name, type (ushort), flags (uint),
	/// MAC (6 bytes), IP, mask and gateway (4 bytes each); the legacy reply holds name, MAC, IP and
	/// mask only.
	/// </summary>
	internal class NetworkAdapterService
	{
		private const ushort SERVICE_GROUP = 0x16;
		private const ushort SERVICE_ADAPTER_INFO = 1;
		private const ushort SERVICE_LEGACY_ADAPTER_INFO = 2;
		private const ushort MAX_ADAPTERS = 64;

		private IOnlineDevice _device;

		public void OpenOnlineService(Guid deviceGuid)
		{
			_device = APEnvironment.OnlineMgr.GetOnlineDevice(deviceGuid);
			_device.Connect();
		}

		public List<AdapterInfo> GetAdapterInfo(out ushort errorCode)
		{
			return Query(SERVICE_ADAPTER_INFO, false, out errorCode);
		}

		public List<AdapterInfo> GetLegacyAdapterInfo(out ushort errorCode)
		{
			return Query(SERVICE_LEGACY_ADAPTER_INFO, true, out errorCode);
		}

		public void CloseService()
		{
			if (_device != null)
			{
				_device.Disconnect();
				_device = null;
			}
		}

		private List<AdapterInfo> Query(ushort service, bool legacy, out ushort errorCode)
		{
			MemoryStream request = new MemoryStream();
			new BinaryWriter(request).Write(MAX_ADAPTERS);
			byte[] reply = _device.ExecuteService(SERVICE_GROUP, service, request.ToArray(), out errorCode);
			List<AdapterInfo> infos = new List<AdapterInfo>();
			if (errorCode != 0)
				return infos;

			BinaryReader reader = new BinaryReader(new MemoryStream(reply));
			for (int count = reader.ReadUInt16(); count > 0; count--)
			{
				AdapterInfo info = new AdapterInfo { AdapterName = reader.ReadString(), AdapterLegacy = legacy };
				if (!legacy)
				{
					info.Type = (AdapterType)reader.ReadUInt16();
					info.Flags = (AdapterFlags)reader.ReadUInt32();
				}
				info.MAC = reader.ReadBytes(6);
				info.IPAddress = reader.ReadBytes(4);
				info.SubnetMask = reader.ReadBytes(4);
				if (!legacy)
					info.DefaultGateway = reader.ReadBytes(4);
				infos.Add(info);
			}
			return infos;
		}
	}
}
