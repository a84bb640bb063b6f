using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace LanriNex.Engine.Exp;

public partial class CadEvent
{
    /// <summary>
    /// 经常执行的东西
    /// </summary>
    public SleepRun sRun;
    /// <summary>
    /// 一次性
    /// </summary>
    public bool isOneRun;
    /// <summary>
    /// 切换文件时
    /// </summary>
    public event voidFun FileCurrent;
    /// <summary>
    /// 关闭文件时
    /// </summary>
    public event voidFun FileClose;
    /// <summary>
    /// 当前打开的窗口
    /// </summary>
    private List<IntPtr> winList = new List<IntPtr>();
    /// <summary>
    /// 是否开启判断
    /// </summary>
    public bool IsUpLayer = true;
    #region AUTO文字改变机制
    /// <summary>
    /// 进入空闲
    /// </summary>
    public event voidFun 进入空闲;
    /// <summary>
    /// 退出空闲
    /// </summary>
    public event voidFun 退出空闲;
    /// <summary>
    /// 图层变动
    /// </summary>
    public event voidFun 图层更新;
    /// <summary>
    /// 每秒检查一次时间，有变动就图层变动，用来做动态时间显示
    /// </summary>
    private CoreSYS.Time sDateTime;
    #endregion
    public CadEvent()
    {
        // isOneRun lets the first UpLayer run even when nothing has changed.
        isOneRun = true;
        sRun = new SleepRun();
        IsUpLayer = true;
        sDateTime = new CoreSYS.Time(GetNow());

        LanveRix.CadUtil.docMang.DocumentActivated += OnDocumentActivated;
        LanveRix.CadUtil.docMang.DocumentDestroyed += OnDocumentDestroyed;
        //此事件让目前打开的文件控制
        LanveRix.CadUtil.docMang.DocumentBecameCurrent += OnDocumentBecameCurrent;

        //开机第一次跑一下
        OnDocumentActivated(null, null);
    }

    internal static DateTime GetNow()
    {
        return DateTime.Now;
    }

    private void OnDocumentBecameCurrent(object sender, DocumentCollectionEventArgs e)
    {
        if (FileCurrent != null) FileCurrent();
    }

    private void OnDocumentDestroyed(object sender, DocumentDestroyedEventArgs e)
    {
        if (FileClose != null) FileClose();
    }

    private bool IsKnownWindow(IntPtr handle)
    {
        foreach (IntPtr item in winList)
        {
            if (item == handle)
            {
                return true;
            }
        }
        // Returns false for a new handle after adding it, so a second call with the same handle
        // returns true.
        winList.Add(handle);
        return false;
    }

    private void OnDocumentActivated(object sender, DocumentCollectionEventArgs e)
    {
        if (LanveRix.CadUtil.doc == null) return;

        //遍历这个对象，如果不存在就加入进去
        IntPtr handle = LanveRix.CadUtil.doc.Window.Handle;
        // IsKnownWindow records an unseen handle as a side effect, so database and editor handlers
        // are attached once per drawing window; re-activating the same window adds no duplicate
        // subscriptions.
        if (!IsKnownWindow(handle))
        {
            // The handle is already recorded at this point, so if the database is missing now,
            // this window is never hooked on later activations.
            if (LanveRix.CadUtil.db == null) return;

            //对象删除图层更新
            LanveRix.CadUtil.db.ObjectErased += OnObjectErased;
            //添加对象的图层更新
            LanveRix.CadUtil.db.ObjectAppended += OnObjectAppended;
            //修改对象更新
            LanveRix.CadUtil.db.ObjectModified += OnObjectModified;

            //LeavingQuiescentState 事件在 Editor 离开空闲状态时触发
            LanveRix.CadUtil.edit.LeavingQuiescentState += OnLeavingQuiescentState;
            LanveRix.CadUtil.edit.EnteringQuiescentState += OnEnteringQuiescentState;
        }

        //修改了图层
        IsUpLayer = true;
        // Refresh is queued through SleepRun with the value 100 rather than run inside the event.
        sRun.AddFunOne(UpLayer, 100);
    }

    private void OnEnteringQuiescentState(object sender, EventArgs e)
    {
        //进入空闲状态
        if (进入空闲 != null) 进入空闲.Invoke();

        sRun.AddFunOne(UpLayer, 100);
    }

    public void UpLayer()
    {
        // Refresh is skipped while a command runs or a job's transaction is open (the refresh's own
        // transaction, run from a message pump inside it, would end that job's context), with no
        // drawing, or while a selection exists; IsUpLayer stays set so a later idle retries.
        if (LanveRix.CadUtil.Exp.sv.IsCADCommandActive || LanveRix.CadUtil.CurrentTransaction != null) return;

        if (LanveRix.CadUtil.doc == null) return;

        if (CadPointTracking.SelectionTracker.SelectedIds.Count != 0) return;

        // Proceeds only when a refresh is pending or this is the first run; both flags are cleared
        // below, so one pending change yields at most one label refresh.
        if (!IsUpLayer && !isOneRun) return;

        //图层只更新一次
        IsUpLayer = false;
        isOneRun = false;

        if (图层更新 != null)
        {
            //时间的更新应当放在隔1秒每次渲染
            CoreSYS.Time sTempDTT = new CoreSYS.Time(DateTime.Now);
            // Labels refresh only when the hour-minute-second text differs from the last check, so
            // calls within the same second leave the refresh pending; the stored time is updated either way.
            if (sDateTime.timeTextHMS() != sTempDTT.timeTextHMS())
            {
                图层更新();
            }
            else
            {
                IsUpLayer = true;
            }
            sDateTime = sTempDTT;
        }
    }

    private void OnLeavingQuiescentState(object sender, EventArgs e)
    {
        //退出空闲状态可能是因为一个命令已经被执行或您正在编辑/选择实体（但状态还没结束）
        if (退出空闲 != null) 退出空闲();
    }

    private void OnObjectModified(object sender, ObjectEventArgs e)
    {
        // Only viewport changes mark labels stale; other objects are ignored. The type is compared
        // by its full name text.
        if (e.DBObject.GetType().ToString() != "Autodesk.AutoCAD.DatabaseServices.Viewport") return;
        // Already pending, so nothing to change; the same rule applies to appended and erased
        // viewports.
        if (IsUpLayer) return;

        IsUpLayer = true;
    }

    private void OnObjectAppended(object sender, ObjectEventArgs e)
    {
        if (e.DBObject.GetType().ToString() != "Autodesk.AutoCAD.DatabaseServices.Viewport") return;
        if (IsUpLayer) return;
        IsUpLayer = true;
    }

    private void OnObjectErased(object sender, ObjectErasedEventArgs e)
    {
        if (e.DBObject.GetType().ToString() != "Autodesk.AutoCAD.DatabaseServices.Viewport") return;
        if (IsUpLayer) return;
        IsUpLayer = true;
    }
}
