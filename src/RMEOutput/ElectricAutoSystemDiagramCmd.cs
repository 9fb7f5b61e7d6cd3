/*
 * Runs an automatic electrical system-diagram command. It first checks family versions and
 * switches to a usable system-diagram view. It then shows AutoSystemCreateForm modally over the
 * host main window in a loop, and the form's PickItem picks the next step after each OK close:
 * rectangle-pick boards, pick one board, or create the diagram. Picked boards go back into the
 * form through SingleSelect. The form's BePick and BeSelected flags decide whether a failed pick
 * reopens the dialog or ends the command.
 */
using WelviVio.Controls;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using WelviVio.Revit.DB.Electrical;
using WelviVio.Revit;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.Exceptions;
using Exception = System.Exception;
using Application = Autodesk.Revit.ApplicationServices.Application;

namespace RMEOutput
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual), Journaling(JournalingMode.NoCommandData)]
    public class ElectricAutoSystemDiagramCmd : WelviVio.Revit.HYNoTranExternalCommand
    {
        /// <summary>
        /// Owner handle for the dialog, built on the first run from the current process's main
        /// window and kept for later runs of the same command object.
        /// </summary>
        HYCodeBase.WinForm.WindowHandle win = null;
        public override Result HYExecute()
        {
            WelviVio.LIB.BuryingPointOperator.RecordCommandBuryingPoint();
            // A failed family version check returns Cancelled before any view switch or dialog.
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
            //1.判断并设置当前视图。
            HYView.CmdViewType weView = HYView.CmdViewType.系统图;
            // Any result but Succeeded from the view switch returns Failed without showing the
            // form.
            if (HYView.SwitchView.SetUsableView(weView, commandData) != Autodesk.Revit.UI.Result.Succeeded)
            {
                return Autodesk.Revit.UI.Result.Failed;
            }

            #region 窗体
            using (var form = new AutoSystemCreateForm(commandData, Doc))
            {
                DialogResult formReslult = DialogResult.OK;
                // The dialog is reshown after every handled step; the loop ends when ShowDialog
                // returns anything but OK, or when a branch breaks out.
                while (formReslult == form.ShowDialog(win) && formReslult == DialogResult.OK)
                {

                    #region 拾取模式-框选
                    if (form.PickItem == "框选")
                    {

                        SwitchBoxFilter filter = new SwitchBoxFilter();
                        try
                        {
                            // The picked boards fill the form; a cancelled or failed pick changes the flow.
                            var eles = base.UiDoc.Selection.PickElementsByRectangle(filter, "选择配电箱");
                            form.SingleSelect(eles.OfType<FamilyInstance>().ToList());
                        }
                        catch
                        {
                            // A pick that throws, such as one the user cancels, reopens the dialog
                            // only when both BePick and BeSelected are set. Both flags are cleared
                            // first, so a following failure ends the loop unless the form sets
                            // them again. Otherwise the loop ends and the command still returns
                            // Succeeded.
                            if (form.BePick && form.BeSelected)//先选择元素，后进入框选环境-能进入if语句
                            {
                                form.BePick = false;
                                form.BeSelected = false;
                                continue;
                            }
                            break;
                        }


                    }
                    #endregion

                    #region 拾取模式-单选
                    else if (form.PickItem == "单选")
                    {
                        SwitchBoxFilter filter = new SwitchBoxFilter();

                        Reference reference = null;
                        FamilyInstance board = null;
                        try
                        {
                            reference = base.UiDoc.Selection.PickObject(ObjectType.Element, filter, "选择配电箱");

                            board = base.Doc.GetElement(reference) as FamilyInstance;

                        }
                        catch
                        {
                            // Same recovery rule as the rectangle pick: reopen only when both
                            // flags are set, else leave the loop.
                            if (form.BePick && form.BeSelected)//先选择元素，后进入框选环境-能进入if语句
                            {
                                form.BePick = false;
                                form.BeSelected = false;
                                continue;
                            }
                            break;
                        }
                        // Runs only when the pick succeeds. board is null if the picked element is
                        // not a FamilyInstance.
                        form.SingleSelect(new List<FamilyInstance> { board });
                    }
                    #endregion

                    #region 开始创建
                    else if (form.PickItem == "开始创建")
                    {
                        form.BeSelected = false;

                        // A true result from SystemCreate ends the command; false shows the dialog
                        // again for another attempt.
                        if (form.SystemCreate(base.UiDoc))
                        {
                            break;
                        }
                    }
                    #endregion

                    // Reached after each branch that neither continues nor breaks, so BeSelected
                    // is false whenever the dialog reopens this way.
                    form.BeSelected = false;
                }
            }
            #endregion

            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }
}
