using System;
using System.Security.Cryptography;
using Xunit;

public class SaveFileTests
{
    [Fact]
    public void EncryptedLineRoundTripsAsUpperHex()
    {
        string line = DataSecurityEncrypt.DESEncrypt("0100001234", "12345678");
        Assert.Matches("^[0-9A-F]+$", line);
        Assert.Equal(0, line.Length % 16);
        Assert.Equal("0100001234", DataSecurityEncrypt.DESDecrypt(line, "12345678"));
    }

    [Fact]
    public void PlainLineIsNotDecrypted()
    {
        Assert.ThrowsAny<Exception>(() => DataSecurityEncrypt.DESDecrypt("030001", "12345678"));
    }
}
