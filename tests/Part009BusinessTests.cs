using Siemens.Automation.PMC.Business.PasswordHandling;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part009BusinessTests
    {
        /// <summary>Passwords of an exported safe are stored encrypted and read back as given; no password stays empty.</summary>
        [Fact]
        public void SafePasswordSurvivesEncryption()
        {
            var stored = PasswordCryptography.Encrypt("Secret1");

            Assert.NotEqual("Secret1", stored);
            Assert.Equal("Secret1", PasswordCryptography.Decrypt(stored));
            Assert.Equal("", PasswordCryptography.Encrypt(""));
            Assert.Equal("", PasswordCryptography.Decrypt(null));
        }
    }
}
