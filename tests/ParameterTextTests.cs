/*
 * Tests ParameterSetAdapter over a hand-built ParameterSet: reading IEC literal texts into typed
 * values, how absent ids read and take writes, and how each parameter type formats the literal it
 * writes back.
 */
using PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Util;
using PELTELOR.ElreVia.DeviceObject;
using PELTELOR.ElreVia.StandIn;
using System;
using Xunit;

namespace DeviceEditorEthernetAdapter.Tests
{
	public class ParameterTextTests
	{
		/// <summary>
		/// Wraps the given parameters in a fresh set. Each test builds its own set, so writes never
		/// leak between tests.
		/// </summary>
		static ParameterSetAdapter Set(params Parameter[] parameters)
		{
			var set = new ParameterSet();
			foreach (Parameter p in parameters)
				set.Add(p);
			return new ParameterSetAdapter(set);
		}

		/// <summary>
		/// Builds a read-write parameter named "p" followed by its id, with the given type and
		/// literal value.
		/// </summary>
		static Parameter P(long id, string type, string value)
		{
			return new Parameter(id, "p" + id, AccessRight.ReadWrite, AccessRight.ReadWrite, type, null) { Value = value };
		}

		[Fact]
		public void ReadsArraysNumbersStringsBooleansAndEnumerations()
		{
			Parameter rate = P(3, "std:BYTE", "16#02");
			rate.EnumerationValues = new[] { new System.Collections.Generic.KeyValuePair<string, string>("1", "10 MBit/s"), new System.Collections.Generic.KeyValuePair<string, string>("16#02", "100 MBit/s") };
			// The literals cover hex (16#0A gives 10), binary (2#1 gives 1) and typed (BYTE#16#FF
			// gives 255) numbers. The string escapes $' and $$ read as a quote and a dollar sign,
			// and lower-case "false" reads false. The enumeration keys "1" and "16#02" parse to 1
			// and 2, so the value 16#02 reads as 2.
			ParameterSetAdapter set = Set(P(0, "ARRAY [0..3] OF BYTE", "[192, 168, 16#0A, 2#1]"), P(5, "STRING", "'it$'s $$5'"), P(6, "BOOL", "TRUE"), P(7, "BOOL", "false"), P(8, "BYTE", "BYTE#16#FF"), rate);
			Assert.Equal(new byte[] { 192, 168, 10, 1 }, (byte[])set.ReadArray<byte>(0));
			Assert.Equal("it's $5", (string)set.ReadString(5));
			Assert.True(set.ReadBool(6));
			Assert.False(set.ReadBool(7));
			Assert.Equal(255, (byte)set.ReadNumber<byte>(8));
			EnumerationParameter<byte> e = set.ReadEnumeration<byte>(3);
			Assert.Equal(2, e.NumericValue);
			Assert.Equal(new byte[] { 1, 2 }, Array.ConvertAll(e.EnumValues, v => v.Value));
			Assert.Equal("100 MBit/s", e.EnumValues[1].VisibleName);
			// A string literal read as a byte array throws FormatException.
			Assert.Throws<FormatException>(() => set.ReadArray<byte>(5));
		}

		[Fact]
		public void AbsentParametersReadAsAbsentAndTakeNoWrites()
		{
			// Only id 1 exists. Reads of other ids report no value, null, false, 0 or an empty
			// enumeration, and the access right is None. A write to a missing id creates nothing.
			ParameterSetAdapter set = Set(P(1, "BYTE", "1"));
			Assert.False(set.ReadString(5).Exists);
			Assert.Null(set.ReadString(5).StringValue);
			Assert.Null(set.ReadArray<byte>(0).ArrayValue);
			Assert.Null(set.Read<IPAddressParameter>(0).AddressBytes);
			Assert.False(set.ReadBool(6).BooleanValue);
			Assert.Equal(0, set.ReadNumber<byte>(4).NumericValue);
			Assert.Empty(set.ReadEnumeration<byte>(3).EnumValues);
			Assert.Equal(AccessRight.None, set.GetAccessRight(5, false));
			set.Write(5, "x");
			Assert.False(set.ReadString(5).Exists);
		}

		[Fact]
		public void WritesIecLiteralsByParameterType()
		{
			Parameter name = P(5, "std:STRING(16)", "''"), mac = P(9, "ARRAY [0..5] OF BYTE", null), ip = P(0, "ARRAY [0..3] OF BYTE", null), flag = P(6, "BOOL", null);
			ParameterSetAdapter set = Set(name, mac, ip, flag);
			// A string is written quoted, with its apostrophe escaped as $'. Reading it back
			// strips both.
			set.Write(5, "it's");
			// CreateIECArrayHex writes each byte as 16# with two upper-case hex digits. A plain
			// byte array is written in decimal, and a bool as TRUE.
			set.Write(9, FormatUtil.CreateIECArrayHex(new byte[] { 0, 0x1A, 0x2B, 0x3C, 0x4D, 0x5E }));
			set.Write(0, new byte[] { 10, 0, 0, 1 });
			set.Write(6, true);
			Assert.Equal("'it$'s'", name.Value);
			Assert.Equal("it's", (string)set.ReadString(5));
			Assert.Equal("[16#00, 16#1A, 16#2B, 16#3C, 16#4D, 16#5E]", mac.Value);
			Assert.Equal("[10, 0, 0, 1]", ip.Value);
			Assert.Equal(new byte[] { 10, 0, 0, 1 }, set.Read<IPAddressParameter>(0).AddressBytes);
			Assert.Equal("TRUE", flag.Value);
		}
	}
}
