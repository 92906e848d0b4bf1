/*
 * xUnit tests of WCUserDefine validation. CheckValidate is expected to demand a key when a name is
 * set and the use is Asia or Alpha. Update is expected to throw on such a keyless definition and
 * leave the field's earlier values intact.
 */
using System;
using Xunit;

namespace WSBSystem.Tests
{
    public class UserDefineTests
    {
        [Fact]
        public void CheckValidateNeedsAKeyOnlyForNamedAsiaAndAlphaFields()
        {
            Assert.Equal(ValidateUsefor.VUFKEYEMPTY, WCUserDefine.CheckValidate("Fax", null, WCUDUserfor.UD_ASIA));
            Assert.Equal(ValidateUsefor.VUFKEYEMPTY, WCUserDefine.CheckValidate("Fax", "", WCUDUserfor.UD_ALPHA));
            Assert.Equal(ValidateUsefor.VUFSUCCESS, WCUserDefine.CheckValidate("Fax", "F", WCUDUserfor.UD_ALPHA));
            // With an unrecognized use, or an empty name as on the next line, the missing key is
            // not reported.
            Assert.Equal(ValidateUsefor.VUFSUCCESS, WCUserDefine.CheckValidate("Fax", null, WCUDUserfor.UD_UNRECOG));
            Assert.Equal(ValidateUsefor.VUFSUCCESS, WCUserDefine.CheckValidate("", null, WCUDUserfor.UD_ASIA));
        }

        [Fact]
        public void UpdateRefusesABadDefinitionAndKeepsTheOldOne()
        {
            WCUserDefine field = new WCUserDefine();
            field.Update("Fax", "F", WCUDUserfor.UD_ALPHA);
            WCUserDefine bad = new WCUserDefine();
            bad.Name = "Skype";
            bad.UserFor = WCUDUserfor.UD_ASIA;

            // Both Update overloads, taking separate values or another WCUserDefine, must throw.
            Assert.Throws<Exception>(() => field.Update("Skype", "", WCUDUserfor.UD_ASIA));
            Assert.Throws<Exception>(() => field.Update(bad));

            // These prove the failed updates changed nothing.
            Assert.Equal("Fax", field.Name);
            Assert.Equal("F", field.Key);
            Assert.Equal(WCUDUserfor.UD_ALPHA, field.UserFor);
            Assert.True(field.IsValidate());
        }
    }
}
