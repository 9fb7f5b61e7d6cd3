/*
 * Runs the material table command on a small model, with the active view and the family version
 * set per test, cancels every form that opens, and checks what the run prints. The output gets
 * "[dialog]" appended when any opened form was an HYBaseForm.
 */
using System.Windows.Forms;
using Xunit;

namespace RMEOutput.Tests
{
    /// <summary>What every command checks before its dialog: the family version gate and the active view type.</summary>
    public class StartTests
    {
        /// <summary>
        /// Doubled braces escape string.Format: {0} is the active view id and {1} is the family's
        /// version parameter.
        /// </summary>
        const string Model = @"{{ ""activeView"": {0}, ""elements"": [
  {{ ""id"": 1, ""class"": ""Level"", ""name"": ""1F"", ""elevation"": 0 }},
  {{ ""id"": 10, ""class"": ""ViewPlan"", ""name"": ""1F"", ""level"": 1 }},
  {{ ""id"": 11, ""class"": ""ViewDrafting"", ""name"": ""草图"" }},
  {{ ""id"": 20, ""class"": ""Family"", ""name"": ""系统图_电度表"", ""parameters"": {{ ""族版本"": {1} }} }} ] }}";

        static string Start(int activeView, int familyVersion)
        {
            string model = HostRun.Model("start.json", string.Format(Model, activeView, familyVersion));
            bool dialog = false;
            string output = HostRun.Run(model, "RMEOutput.MaterialTableCmd", model + ".out", "", form =>
            {
                // closes the message box, or cancels the command's own dialog
                dialog |= form is WelviVio.Controls.HYBaseForm;
                form.BeginInvoke((MethodInvoker)(() => { form.DialogResult = DialogResult.Cancel; form.Close(); }));
            });
            return output + (dialog ? "[dialog]" : "");
        }

        [Fact]
        public void OlderFamilyThanTheLibraryStopsTheCommand()
        {
            // Version 0 stops before any HYBaseForm opens, while version 1 with the same plan view
            // reaches the dialog.
            string output = Start(10, 0);
            Assert.Contains("族存在版本问题", output);
            Assert.Contains("Result: Cancelled", output);
            Assert.DoesNotContain("[dialog]", output);
            Assert.Contains("[dialog]", Start(10, 1));
        }

        [Fact]
        public void ViewTypeNotLetInStopsTheCommand()
        {
            // View 11 is the drafting view, and version 1 passes the family check.
            string output = Start(11, 1);
            Assert.Contains("当前视图不能执行此命令", output);
            Assert.Contains("Result: Cancelled", output);
        }
    }
}
