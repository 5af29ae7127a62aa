/*
 * Tests CheckInfo: a serial is four hyphen-joined groups of ten uppercase hex digits, stays the
 * same for the same text and changes with the text, and two non-public helpers give fixed digests
 * for "abc".
 */
using System;
using System.Reflection;
using SoftWareInfo;
using Xunit;

public class CheckInfoTests
{
    [Fact]
    public void SerialIsBoundToTheText()
    {
        CheckInfo info = new CheckInfo();
        String serial = info.GetSerialNumber("abc");
        Assert.Matches("^[0-9A-F]{10}(-[0-9A-F]{10}){3}$", serial);
        Assert.Equal(serial, info.GetSerialNumber("abc"));
        Assert.NotEqual(serial, info.GetSerialNumber(""));
    }

    [Fact]
    public void HashesGiveKnownAnswers()
    {
        // Only non-public methods are found; Invoke passes a fresh instance, which a static method
        // ignores.
        Object Call(String method) => typeof(CheckInfo)
            .GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance)
            .Invoke(new CheckInfo(), new Object[] { "abc" });
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Call("getMd5Hash"));
        Assert.Equal("A9993E3647-06816ABA3E-25717850C2-6C9CD0D89D", Call("Encrypt"));
    }
}
