using DataFormat;
using Xunit;

namespace Game.Tests
{
	// The wire layer: the DataFormat table codec that every request and reply travels in.
	public class WireTableTests
	{
		[Fact]
		public void RequestTablePacksAndReadsBack()
		{
			Table tab = new Table();
			tab.QuickSet(DataSignal.NormalWithReturn, 110);
			tab.InitTable(3, true);
			tab.SetFieldName(0, "id");
			tab.SetFieldName(2, "名字");
			tab.AddRecord("10001", "", "忍者");
			tab.AddRecord("10002", "7", "x");

			byte[] frame = tab.Pack();
			// the first three bytes are the frame length that the socket layer reads off before CreateTable
			Assert.Equal(frame.Length - 3, frame[0] * 65536 + frame[1] * 256 + frame[2]);
			// CreateTable takes only the body after the length prefix.
			Table back = Table.CreateTable(frame[3..]);

			Assert.Equal(DataSignal.NormalWithReturn, back.Signal);
			Assert.Equal(110, back.FuncId);
			Assert.True(back.HasFieldName);
			// Unnamed field 1 reads back as an empty string.
			Assert.Equal(new[] { "id", "", "名字" }, back.Field);
			Assert.Equal(2, back.RecordCount);
			// Empty values and non-ASCII text must round-trip unchanged.
			Assert.Equal(new[] { "10001", "", "忍者" }, back.Value[0]);
			Assert.Equal("7", back.Value[1][1]);
		}

		[Fact]
		public void BrokenTablesAreRefused()
		{
			Table tab = new Table();
			tab.InitTable(2, false);
			// AddRecord refuses a value count that differs from the InitTable column count.
			Assert.False(tab.AddRecord("only one"));
			Assert.Null(Table.CreateTable(new byte[] { 5, 0, 1 }));
			// a header that claims more fields than the bytes can hold
			Assert.Null(Table.CreateTable(new byte[] { 5, 0, 1, 0, 0, 0, 9, 0, 0, 1, 0, 0 }));
		}
	}
}
