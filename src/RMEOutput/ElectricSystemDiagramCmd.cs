/*
 * Runs an electrical system-diagram command that loops over ElectricDiagram.SystemCreateForm after
 * a family version check. The form's ExitCode routes each OK close of the dialog: 1 picks one
 * distribution board into the form, and 2 asks the form to create the diagram.
 */
using WelviVio.Controls;
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using WelviVio.Revit;
using WelviVio.Revit.DB.Electrical;

namespace RMEOutput
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual), Journaling(JournalingMode.NoCommandData)]
    public class ElectricSystemDiagramCmd : WelviVio.Revit.HYNoTranExternalCommand
    {
        HYCodeBase.WinForm.WindowHandle win = null;
        public override void FilterProcess()
        {
            // Adds drafting views to the base FilterViewType list, which the pick step below reads
            // with drafting views taken out.
            base.FilterViewType.Add(ViewType.DraftingView);
        }
        public override Result HYExecute()        
        {
            WelviVio.LIB.BuryingPointOperator.RecordCommandBuryingPoint();
            if (!WelviVio.LIB.FamilyVersionCheck.BeNewestFamily(commandData.Application.ActiveUIDocument.Document))
            {
                WelviVio.Controls.HYMessageBox.Show(@"族存在版本问题，请参考左上角《族版本检查工具》说明完成修复工作");
                return Result.Cancelled;
            }
            if (win == null)
            {
                var process = Process.GetCurrentProcess();
                IntPtr handle = process.MainWindowHandle;

                win = new HYCodeBase.WinForm.WindowHandle(handle);
            }

            #region 合并代码

            using (var form = new ElectricDiagram.SystemCreateForm(base.Doc))
            {
                // Closing the dialog with anything but OK ends the loop; ExitCode values other
                // than 1 and 2 just reshow it.
                while (form.ShowDialog() == DialogResult.OK)
                {

                    if (form.ExitCode == 1)
                    {
                        //实现单选配电箱
                        if (!HYRevitTools.ViewCheck(UiDoc, base.FilterViewType.Where(i => i != Autodesk.Revit.DB.ViewType.DraftingView).ToList(), false, ""))
                        {
                            return Autodesk.Revit.UI.Result.Cancelled;
                        }

                        // Runs only when ViewCheck passed; a failed check returns Cancelled. The
                        // picked element is cast to FamilyInstance, which gives null for any other
                        // element type, and the dialog reopens after SingleSelect.
                        Reference reference = UiDoc.Selection.PickObject(ObjectType.Element, new SwitchBoxFilter(), "选择配电箱");
                        var panelInstance = Doc.GetElement(reference) as FamilyInstance;
                        form.SingleSelect(panelInstance);

                    }
                    else if (form.ExitCode == 2)
                    {
                        //生成系统图
                        if (form.CreateSystemDiagram(UiDoc))
                        {
                            // Only a true result from CreateSystemDiagram ends the loop with
                            // Succeeded; false shows the dialog again.
                            break;

                        }

                    }
                }
            }
            #endregion


            return Autodesk.Revit.UI.Result.Succeeded;
        }


    }
}
