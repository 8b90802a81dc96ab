/*
 * Checks the licence and contact dialogs of the main window when the registry holds product data
 * but no licence. The constructor writes an XML product record into the value "tik" under a
 * current-user key before each test, and Dispose deletes the whole key tree afterwards, so every
 * test starts unlicensed. ShowActivation drives the modal dialog through two Dialogs hooks:
 * Handler fills and clicks the form, and AfterMessage closes it once a message box has appeared.
 * The tests compare the window title, the product addresses and the dialog text with the values in
 * the record.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace ElnoTra.Tests
{
    /// <summary>
    /// Runs with product data in the registry value "tik" and no licence.
    /// </summary>
    public class LicenceTests : IDisposable
    {
        /// <summary>
        /// The constructor and Dispose both use this path, so the key that is created is the same
        /// key that is deleted.
        /// </summary>
        private const string RegistryPath = @"Software\Priretra Soft\Mbox to Office365 Converter";

        public LicenceTests()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                // Only this one value is written. The first test checks afterwards that it is
                // still the only value, so a refused activation must store nothing beside it.
                key.SetValue("tik", "<Setup><Product_Name>Mbox Converter</Product_Name><Product_Version>2.1</Product_Version>"
                    + "<Product_Buynow_URL>https://shop.example.com/buy</Product_Buynow_URL><Sales_Email>sales@example.com</Sales_Email>"
                    + "<Support_Email>support@example.com</Support_Email><Product_HelpDoc_URL>https://help.example.com/doc</Product_HelpDoc_URL>"
                    + "<Product_Support_URL>https://help.example.com/support</Product_Support_URL><Product_AboutUS_URL>https://www.example.com/about</Product_AboutUS_URL>"
                    + "<Product_Contact_URL>https://www.example.com/contact</Product_Contact_URL><Product_Demo_URL>https://www.example.com/demo</Product_Demo_URL></Setup>");
            }
        }

        public void Dispose()
        {
            // DeleteSubKeyTree removes the key together with every value the window may have added
            // to it.
            Registry.CurrentUser.DeleteSubKeyTree(RegistryPath);
        }

        /// <summary>
        /// Opens the dialog through the item, keeps what it shows, and closes it once the dialog
        /// has said something or at once.
        /// </summary>
        private static string ShowActivation(ToolStripItem item, Dialogs dialogs, string serial)
        {
            // Both lambdas capture dialog and shown. Handler sets them while the form is open, and
            // AfterMessage reads dialog later, so a message can only be handled after Handler has
            // run.
            Form dialog = null;
            string shown = null;
            // BeginInvoke queues the close click to run after the message box has returned,
            // instead of clicking while the box is still up.
            dialogs.AfterMessage = text => dialog.BeginInvoke((MethodInvoker)(() => Gui.Field<Button>(dialog, "closeButton").PerformClick()));
            dialogs.Handler = form =>
            {
                dialog = form;
                shown = Gui.Field<Label>(form, "infoLabel").Text;
                Gui.Field<TextBox>(form, "serialTextBox").Text = serial;
                // An empty serial clicks Close at once and shows no message. Any other serial
                // clicks Activate, and the message that follows closes the dialog through
                // AfterMessage.
                Gui.Field<Button>(form, serial == "" ? "closeButton" : "activateButton").PerformClick();
            };
            // The click opens the dialog, and shown is returned after the click has come back.
            item.PerformClick();
            return shown;
        }

        [Fact]
        public void TheTitleComesFromTheProductDataAndAnActivationIsRefused()
        {
            using (ElnoTra window = Gui.OpenMainWindow())
            using (Dialogs dialogs = new Dialogs())
            {
                // The title joins Product_Name and Product_Version with the edition between them:
                // "Mbox Converter" + " (Limited Version) v" + "2.1".
                Assert.Equal("Mbox Converter (Limited Version) v2.1", window.Text);
                Product product = Gui.Field<Product>(window, "pd");
                // The four addresses are compared in this order: support, help doc, buy and about.
                // The contact and demo entries of the record are not checked.
                Assert.Equal(new[] { "https://help.example.com/support", "https://help.example.com/doc", "https://shop.example.com/buy", "https://www.example.com/about" },
                    new[] { product.pd_support_url, product.pd_helpurl, product.pd_buyurl, product.pd_about_url });
                string shown = ShowActivation(Gui.Field<ToolStripMenuItem>(window, "activationMenuItem"), dialogs, "ABCD-1234");

                Assert.Contains("Product: Mbox Converter v2.1", shown);
                // Single requires exactly one message box during the activation, and that box must
                // be the refusal.
                Assert.StartsWith("Activation failed", dialogs.Texts.Single());
                Assert.Equal("Mbox Converter (Limited Version) v2.1", window.Text);
                Assert.Equal("Limited Version", Gui.Field<string>(window, "softWareAs"));
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath))
                {
                    // After the refusal the key still holds nothing but "tik".
                    Assert.Equal(new[] { "tik" }, key.GetValueNames());
                }
            }
        }

        [Fact]
        public void ContactUsShowsTheEditionAndTheProductsAddresses()
        {
            using (ElnoTra window = Gui.OpenMainWindow())
            using (Dialogs dialogs = new Dialogs())
            {
                // Contact Us opens the same kind of dialog, so an empty serial closes it as soon
                // as its label has been read.
                string shown = ShowActivation(Gui.Field<ToolStrip>(window, "mainToolStrip").Items["contactButton"], dialogs, "");
                Assert.Contains("Edition: Limited Version", shown);
                Assert.Contains("Sales: sales@example.com", shown);
                Assert.Contains("Support: support@example.com", shown);
            }
        }
    }
}
