using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Windows;
using LanveRix;
using LanveRix.Engine.CadDatOp;
using RalvoDor;

namespace LanriNex.Ribbon
{
    /// <summary>
    /// 随主程序发布的应用（Ribbon\宗地工具\插件配置.xml）：面板的应用列表载入它，每个功能打开一个工具的窗口或运行一个工具，
    /// 功能的默认命令也可在命令行输入
    /// </summary>
    public class 宗地工具 : 应用
    {
        public static 宗地工具 实例;

        public static 记忆支持 记忆 { get; } = new 记忆支持();

        public 宗地工具()
        {
            产品_ = new 产品 { 产品名称 = "宗地工具", 产品介绍 = "宗地图、注记、图层属性、分摊构面、坐标与输出、账户", 菜单分组 = true, 命令分组 = true };
        }

        public void 初始化()
        {
            实例 = this;
        }
    }

    [功能组(功能名称 = "宗地图", 排序 = 1)]
    public partial class 宗地图功能
    {
    }

    [功能组(功能名称 = "注记", 排序 = 2)]
    public class 注记功能
    {
        [功能(功能名称 = "面积注记", 默认命令 = "LXZJ1", 排序 = 1)]
        public void 面积注记()
        {
            List<ObjectId> ids = CadUtil.Exp.sel.SelectObjs("选择宗地");
            if (ids.Count != 0) CadUtil.Tool.zj1Muilfun(ids);
        }

        [功能(功能名称 = "文本注记", 默认命令 = "LXTEXT", 排序 = 2)]
        public void 文本注记()
        {
            List<ObjectId> ids = CadUtil.Exp.sel.SelectObjs("选择宗地");
            if (ids.Count != 0) CadUtil.Tool.ExportTextLabels(ids);
        }

        [功能(功能名称 = "分数注记", 默认命令 = "LXFS", 排序 = 3)]
        public void 分数注记()
        {
            List<ObjectId> ids = CadUtil.Exp.sel.SelectObjs("选择宗地");
            if (ids.Count != 0) CadUtil.Tool.ExportFractionLabels(ids);
        }

        [功能(功能名称 = "分数面积注记", 默认命令 = "LXFSMJ", 排序 = 4)]
        public void 分数面积注记()
        {
            List<ObjectId> ids = CadUtil.Exp.sel.SelectObjs("选择宗地");
            if (ids.Count != 0) CadUtil.Tool.ExportFractionAreaLabels(ids);
        }

        [功能(功能名称 = "刷新牵引线", 默认命令 = "LXQYX", 排序 = 5, 分隔符 = true)]
        public void 刷新牵引线()
        {
            CadUtil.Exp.sel.OutMsg("已刷新牵引线 " + LanriNex.CurMap.TractionLineOps.刷新牵引线_() + " 条");
        }

        [功能(功能名称 = "四至", 默认命令 = "LXSZ", 排序 = 6)]
        public void 四至()
        {
            List<ObjectId> ids = CadUtil.Exp.sel.SelectObjs("选择宗地");
            if (ids.Count != 0) CadUtil.Tool.ExportSZ(ids);
        }
    }

    [功能组(功能名称 = "图层与属性", 排序 = 3)]
    public partial class 图层功能
    {
        [功能(功能名称 = "图层面板", 默认命令 = "LXLAYER", 排序 = 1)]
        public void 图层面板()
        {
            LayerPanel.LayerPaletteView view = new LayerPanel.LayerPaletteView();
            view.Palette = CadUtil.Exp.ui.CreatePalette("图层", "图层", view, DockSides.Left, PaletteSetStyles.NameEditable);
        }

        [功能(功能名称 = "Excel 编辑", 默认命令 = "LXEXCEL", 排序 = 4)]
        public void Excel编辑()
        {
            ObjectId id = CadUtil.Exp.sel.SelectObj("选择图层上的对象");
            if (id.IsNull) return;
            LanriNex.Engine.Exp.Layer layer = CadUtil.TabOps.layer.ReadObjs_(true, true, false, CadUtil.GetEn_(id, OpenMode.ForRead).Layer);
            CadUtil.Exp.ui.CreatePalette("Excel 编辑", "Excel 编辑", new LanriNex.MainUI.InDat.ExcelEditView(layer), DockSides.Left, PaletteSetStyles.NameEditable);
        }
    }

    [功能组(功能名称 = "分摊与构面", 排序 = 4)]
    public partial class 图形功能
    {
        [功能(功能名称 = "面积分摊", 默认命令 = "LXFT", 排序 = 1)]
        public void 面积分摊()
        {
            new LanriNex.Tool.FenDiForm().Show(Autodesk.AutoCAD.ApplicationServices.Application.MainWindow);
        }

        [功能(功能名称 = "自动构面", 默认命令 = "LXGM", 排序 = 2)]
        public void 自动构面()
        {
            new LanveRix.AutoPolForm().ShowDialog(Autodesk.AutoCAD.ApplicationServices.Application.MainWindow);
        }

        [功能(功能名称 = "错误列表", 默认命令 = "LXERR", 排序 = 4)]
        public void 错误列表()
        {
            LanriNex.Engine.DatError.ViewCon.Show();
        }
    }

    [功能组(功能名称 = "坐标与输出", 排序 = 5)]
    public partial class 输出功能
    {
        [功能(功能名称 = "坐标生成多段线", 默认命令 = "LXZB", 排序 = 1)]
        public void 坐标生成多段线()
        {
            // 选中的对象改写顶点；回车不选时新建一条多段线（两个顶点在原点），顶点由输入的坐标生成
            List<ObjectId> ids = CadUtil.Exp.sel.SelectObjs("选择要编辑坐标的对象<回车新建多段线>");
            ObjectId id = ids.Count != 0 ? ids[0] : ObjectId.Null;
            if (ids.Count == 0)
                CadUtil.RunInTrans(t => { id = ObjDat.CreatePolyline_(new List<ValneBex.GisBase.V3d> { new ValneBex.GisBase.V3d(0, 0), new ValneBex.GisBase.V3d(0, 0) }, CADColorIndex.白).en.ObjectId; });
            new LanriNex.Tool.ZBEdit.ZBForm(id).Show(Autodesk.AutoCAD.ApplicationServices.Application.MainWindow);
        }

        [功能(功能名称 = "批量打印", 默认命令 = "LXPRINT", 排序 = 3)]
        public void 批量打印()
        {
            List<ObjDat> tks = LanriNex.Tool.Print.PrintfForm.FilterRect(CadUtil.Exp.sel.SelectObjsPolAll("选择图框"));
            if (tks.Count != 0) new LanriNex.Tool.Print.PrintfForm(tks).ShowDialog(Autodesk.AutoCAD.ApplicationServices.Application.MainWindow);
        }

        [功能(功能名称 = "导出 DWG", 默认命令 = "LXDWG", 排序 = 4)]
        public void 导出DWG()
        {
            List<ObjectId> ids = CadUtil.Exp.sel.SelectObjs("选择要导出的对象");
            if (ids.Count == 0) return;
            string file = CoreSYS.OSEnvironment.SaveFileDialog("导出 DWG", "dwg");
            if (string.IsNullOrEmpty(file)) return;
            string error = LanriNex.CADBase.Engine.DwgCopy.ToDwg(file, ids);
            CadUtil.Exp.sel.OutMsg(error == "" ? "已导出到 " + file : error);
        }

        [功能(功能名称 = "点位传输", 默认命令 = "LXCARD", 排序 = 5)]
        public void 点位传输()
        {
            new PointTransfer.TransferForm().ShowDialog(Autodesk.AutoCAD.ApplicationServices.Application.MainWindow);
        }
    }

    [功能组(功能名称 = "账户", 排序 = 6)]
    public class 账户功能
    {
        [功能(功能名称 = "手机登记", 默认命令 = "LXPHONE", 排序 = 1)]
        public void 手机登记()
        {
            new PhoneRegistration.PhoneEntryForm().ShowDialog(Autodesk.AutoCAD.ApplicationServices.Application.MainWindow);
        }

        [功能(功能名称 = "分享", 默认命令 = "LXSHARE", 排序 = 2)]
        public void 分享()
        {
            Sharing.ShareHelper.OpenLoginLink(AppState.login.姓名);
        }

        [功能(功能名称 = "我的资料", 默认命令 = "LXUSER", 排序 = 3)]
        public void 我的资料()
        {
            AppState.ShowMyUserForm();
        }

        [功能(功能名称 = "退出登录", 默认命令 = "LXEXIT", 排序 = 4)]
        public void 退出登录()
        {
            AppState.ExitLogin();
            CadUtil.Exp.sel.OutMsg("已退出登录");
        }
    }
}
