/*
 * Exercises IniMangage against a real config.ini in a fresh temporary folder per test, writing
 * through Write and reading through Reader to check case-insensitive lookup, replacement of
 * existing keys, isolation between sections and empty results.
 */
using System;
using System.IO;
using LogViewUI;
using Xunit;

public class IniMangageTests : IDisposable
{
    /// <summary>
    /// The GUID gives each test instance its own folder, so no two tests share a config.ini.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

    public IniMangageTests()
    {
        Directory.CreateDirectory(folder);
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }

    [Fact]
    public void SavedFiltersReadBackInANewInstance()
    {
        // As button3_Click saves them and ReadOnlyFile reads them.
        String[,] arrfilter = { { "jpg", "0" }, { "aspx", "1" }, { "百度", "1" } };
        new IniMangage(folder).Write("Filters", arrfilter);

        IniMangage ini = new IniMangage(folder);
        Assert.Equal("0", ini.Reader("Filters", "jpg"));
        Assert.Equal("1", ini.Reader("Filters", "aspx"));
        Assert.Equal("1", ini.Reader("Filters", "百度"));
        Assert.Equal("1", ini.Reader("filters", "ASPX"));
    }

    [Fact]
    public void SecondWriteReplacesAndAddsKeysAndKeepsOtherSections()
    {
        File.WriteAllText(Path.Combine(folder, "config.ini"), "[Filters]\naspx=0\n[Other]\naspx=7\n");
        IniMangage ini = new IniMangage(folder);
        // "ASPX" overwrites the aspx=0 line because keys match ignoring case, while php is
        // inserted just before [Other].
        ini.Write("Filters", new String[,] { { "ASPX", "1" }, { "php", "1" } });

        Assert.Equal("1", ini.Reader("Filters", "aspx"));
        Assert.Equal("1", ini.Reader("Filters", "php"));
        Assert.Equal("7", ini.Reader("Other", "aspx"));
        // Key search stops at the next section header, so the php in Filters is not found here.
        Assert.Equal("", ini.Reader("Other", "php"));
    }

    [Fact]
    public void MissingFileOrKeyReadsEmpty()
    {
        IniMangage ini = new IniMangage(folder);
        // No config.ini exists yet, so the section and key lookups both return -1.
        Assert.Equal("", ini.Reader("Filters", "aspx"));

        ini.Write("Filters", new String[,] { { "aspx", "1" } });
        Assert.Equal("", ini.Reader("Filters", "jsp"));
    }
}
