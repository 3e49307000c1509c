using System.Threading.Tasks;
using MVShared.Model.Helper;
using Welvetro.CommonUtils;
using Xunit;

namespace Project.Tests.MVSharedTests
{
    /// <summary>
    /// The e-mail checks of the e-mail page (HelperValidateEMail) and the login page
    /// (DataValidation): addresses pass, other input is refused at once.
    /// </summary>
    public class HelperValidateEMailTests
    {
        [Fact]
        public void AddressesPassAndACustomerNumberIsRefusedAtOnce()
        {
            foreach (string address in new[] { "a@example.de", "max.mustermann@t-online.de", "kunde_1-x@mail.example.invalid" })
            {
                Assert.True(HelperValidateEMail.ValidateEmail(address), address);
                Assert.True(DataValidation.IsValidEMailAddress(address), address);
            }

            const string customerNumber = "Kundennummer1234567890123456789012345";
            Task<bool> page = Task.Run(() => HelperValidateEMail.ValidateEmail(customerNumber));
            Task<bool> login = Task.Run(() => DataValidation.IsValidEMailAddress(customerNumber));
            Assert.True(Task.WaitAll(new Task[] { page, login }, 5000), "the check did not end");
            Assert.False(page.Result);
            Assert.False(login.Result);
        }
    }
}
