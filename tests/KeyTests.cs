using System;
using System.Collections.Generic;
using System.IO;
using MELDAVIA.MngCBIOS;
using Xunit;

public class KeyTests
{
    static readonly byte[] Pass = { 1, 2, 3, 4 };

    public static IEnumerable<object[]> Wrappers()
    {
        yield return new object[] { "gcDO" };
        yield return new object[] { "TeosDataObject" };
    }

    static dynamic Open(string wrapper)
    {
        dynamic key = wrapper == "gcDO" ? (object)new gcDO() : new TeosDataObject();
        key.ClearReferences();
        return key;
    }

    static byte[] Value(int value) => BitConverter.GetBytes(value);

    [Theory, MemberData(nameof(Wrappers))]
    public void MapSavedAndLoadedFromFileAndFromBytes(string wrapper)
    {
        dynamic key = Open(wrapper);
        string file = Path.Combine(Path.GetTempPath(), wrapper + ".map");
        Assert.Equal(0, key.CreateReference(1, MngTEOSDOConstant.MNG_TEOSDO_EXPIRATION_DATE, MngCBIOSConstant.MNG_CBIOS_RAM1, 0, 0));
        Assert.Equal(0, key.Set(1, Value(20271231), 0, Pass));
        Assert.Equal(0, key.SaveMapFile(file));

        key.ClearReferences();
        Assert.Equal(0, key.LoadMapFile(file));
        Assert.Equal(1, key.RefCount());
        Assert.Equal(0, key.Verify(1, Value(20271231), 0, Pass));

        key.ClearReferences();
        Assert.Equal(0, key.LoadMap(File.ReadAllBytes(file)));
        Assert.Equal(0, key.Verify(1, Value(20271231), 0, Pass));

        Assert.Equal(MngTEOSDOConstant.MNG_TEOS_ERR_FILE_NOT_FOUND, key.LoadMapFile(file + ".missing"));
        Assert.Equal(MngTEOSDOConstant.MNG_TEOS_ERR_CORRUPTED_DATA, key.LoadMap(new byte[] { 1, 2, 3 }));
        Assert.Equal(1, key.RefCount());
    }

    [Theory, MemberData(nameof(Wrappers))]
    public void References(string wrapper)
    {
        dynamic key = Open(wrapper);
        Assert.Equal(0, key.CreateReference(1, MngTEOSDOConstant.MNG_TEOSDO_EXPIRATION_DATE, MngCBIOSConstant.MNG_CBIOS_RAM1, 0, 0));
        Assert.Equal(0, key.CreateReference(2, MngTEOSDOConstant.MNG_TEOSDO_COUNTER, MngCBIOSConstant.MNG_CBIOS_RAM1, 4, 0));
        Assert.Equal(MngTEOSDOConstant.MNG_TEOS_ERR_ALREADY_EXISTS, key.CreateReference(2, MngTEOSDOConstant.MNG_TEOSDO_COUNTER, MngCBIOSConstant.MNG_CBIOS_RAM1, 8, 0));
        Assert.Equal(2, key.RefCount());

        Assert.Equal(0, key.RefSetBaseParameters(1, MngCBIOSConstant.MNG_CBIOS_RAM2, 16, 0));
        Assert.Equal(0, key.RefSetParameter(1, MngTEOSDOConstant.MNG_TEOSDO_DATA, Value(7)));
        Assert.Equal(0, key.Verify(1, Value(7), 0, Pass));
        Assert.Equal(MngTEOSDOConstant.MNG_TEOS_ERR_WRONG_PARAMETER, key.RefSetParameter(1, 9, Value(7)));

        Assert.Equal(0, key.DeleteReference(2));
        Assert.Equal(MngTEOSDOConstant.MNG_TEOS_ERR_DO_NOT_FOUND, key.DeleteReference(2));
        Assert.Equal(1, key.RefCount());
        Assert.Equal(0, key.ClearReferences());
        Assert.Equal(0, key.RefCount());
    }

    [Theory, MemberData(nameof(Wrappers))]
    public void CounterOperations(string wrapper)
    {
        dynamic key = Open(wrapper);
        key.CreateReference(5, MngTEOSDOConstant.MNG_TEOSDO_COUNTER, MngCBIOSConstant.MNG_CBIOS_RAM1, 0, 0);
        Assert.Equal(0, key.Set(5, Value(3), 0, Pass));
        Assert.Equal(0, key.Inc(5, Value(2), 0, Pass));
        Assert.Equal(0, key.Dec(5, Value(4), 0, Pass));
        byte[] read = new byte[4];
        Assert.Equal(0, key.Operation(5, MngTEOSDOConstant.MNG_TEOSDO_GET, read, 0, Pass));
        Assert.Equal(1, BitConverter.ToInt32(read, 0));
        Assert.Equal(MngTEOSDOConstant.MNG_TEOSDO_COUNTER, key.Dec(5, Value(2), 0, Pass));
        Assert.Equal(0, key.Verify(5, Value(0), 0, Pass));

        Assert.Equal(0, key.Operation(5, MngTEOSDOConstant.MNG_TEOSDO_DEC, Value(1), 0, Pass));
        Assert.Equal(MngTEOSDOConstant.MNG_TEOSDO_COUNTER, key.Verify(5, Value(0), 0, Pass));
        Assert.Equal(0, key.Unlimited(5, Pass));
        Assert.Equal(0, key.Verify(5, Value(0), 0, Pass));
        Assert.Equal(0, key.Clear(5, Pass));
        Assert.Equal(MngTEOSDOConstant.MNG_TEOSDO_COUNTER, key.Verify(5, Value(0), 0, Pass));

        Assert.Equal(MngTEOSDOConstant.MNG_TEOS_ERR_WRONG_PARAMETER, key.Operation(5, 0x20, Value(1), 0, Pass));
        Assert.Equal(MngTEOSDOConstant.MNG_TEOS_ERR_DO_NOT_FOUND, key.Set(77, Value(1), 0, Pass));
    }

    [Fact]
    public void ReleaseStopsTheKeysLibraryOnceNothingStillUsesIt()
    {
        var teos = new TeosDataObject();
        teos.ClearReferences();
        teos.CreateReference(9, MngTEOSDOConstant.MNG_TEOSDO_COUNTER, MngCBIOSConstant.MNG_CBIOS_RAM1, 0, 0);
        teos.Dispose();

        var key = new gcDO();
        Assert.Equal(1, key.RefCount());
        for (int i = 0; i < 1000 && key.RefCount() > 0; i++)
            key.fm();
        Assert.Equal(MngCBIOSConstant.MNG_CBIOS_ERR_NOT_INITIALIZED, key.ClearReferences());
    }

    [Fact]
    public void RandPoolSizeRoundsBitsUpToWholeDigitsPlusOne()
    {
        Assert.Equal(132, MngCBIOSConstant.GetMNG_CBIOS_RAND_POOL_SIZE(1024));
        Assert.Equal(4, MngCBIOSConstant.GetMNG_CBIOS_RAND_POOL_SIZE(0));
    }
}
