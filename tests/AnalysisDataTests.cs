/*
 * Checks AnalysisData's three parsers, which turn a list of strings into 16-bit unsigned, 32-bit
 * unsigned or 32-bit signed numbers through a ref list. The tests expect the end values of each
 * range to be accepted and a value just outside a range to be refused. A refusal should return
 * false and empty the whole list, and an empty input should return true and leave the list as it
 * was.
 */
using System;
using System.Collections.Generic;
using Mileria.GXW3.WorkWindow.Parameter.IntelliParameterDlg;
using Xunit;

public class AnalysisDataTests {
    private readonly AnalysisData m_Analysis = new AnalysisData();

    [Fact]
    public void Analysis_TurnsStringsIntoNumbers() {
        List<UInt16> wList = new List<UInt16>();
        List<UInt32> dwList = new List<UInt32>();
        List<Int32> iList = new List<Int32>();
        Assert.True(m_Analysis.AnalysisDataForWord(new List<String> { "0", "65535" }, ref wList));
        Assert.True(m_Analysis.AnalysisDataForDWord(new List<String> { "4294967295" }, ref dwList));
        Assert.True(m_Analysis.AnalysisDataForint(new List<String> { "-2147483648", "7" }, ref iList));
        Assert.Equal(new UInt16[] { 0, 65535 }, wList);
        Assert.Equal(new UInt32[] { 4294967295 }, dwList);
        Assert.Equal(new[] { Int32.MinValue, 7 }, iList);
    }

    [Fact]
    public void Analysis_ABadValueClearsTheWholeList() {
        // Each list starts with 9, so Assert.Empty shows that the failed parse cleared the list
        // rather than just adding nothing.
        List<UInt16> wList = new List<UInt16> { 9 };
        List<UInt32> dwList = new List<UInt32> { 9 };
        List<Int32> iList = new List<Int32> { 9 };
        Assert.False(m_Analysis.AnalysisDataForWord(new List<String> { "1", "65536" }, ref wList));
        Assert.False(m_Analysis.AnalysisDataForDWord(new List<String> { "-1" }, ref dwList));
        Assert.False(m_Analysis.AnalysisDataForint(new List<String> { "2147483648" }, ref iList));
        Assert.Empty(wList);
        Assert.Empty(dwList);
        Assert.Empty(iList);
    }

    [Fact]
    public void Analysis_AnEmptyInputLeavesTheList() {
        // With no strings to parse, the 9 must survive, unlike in the failing case.
        List<Int32> iList = new List<Int32> { 9 };
        Assert.True(m_Analysis.AnalysisDataForint(new List<String>(), ref iList));
        Assert.Equal(new[] { 9 }, iList);
    }
}
