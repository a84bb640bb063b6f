/*
 * Builds menu pages for script features and runs their commands. MenuCommand holds a caption,
 * optional feature, target object and script helper; it runs the feature's default console command
 * or invokes a method on the target inside a CadContext read-write call. ItemPageBuilder orders
 * its group builders by each group's 排序 value and produces an ItemPage in one of three layouts:
 * flat, single group, or one expandable item per group. Expanded groups are remembered in the
 * engine's expNames list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace ScriptMenus{
internal class MenuCommand{public string Caption;public string MethodName;public RalvoDor.功能Attribute Feature;public object Target;public ItemPages.ItemPageBuilder ItemBuilder;public CSScriptLibrary.AsmHelper ScriptHelper;public string Hint;public string Description;public CoreSYS.Product Product;

public MenuCommand(RalvoDor.功能Attribute feature,object target,CSScriptLibrary.AsmHelper helper,ItemPages.ItemPageBuilder builder){
// Caption comes from the feature's name. The other constructor leaves Feature null, so
// GetFeatureName and ExecuteDefaultCommand need this one.
Feature=feature;Caption=feature.功能名称;Target=target;ScriptHelper=helper;ItemBuilder=builder;
}

public MenuCommand(string caption,object target,CSScriptLibrary.AsmHelper helper,ItemPages.ItemPageBuilder builder){
Caption=caption;Target=target;ScriptHelper=helper;ItemBuilder=builder;
}

public string GetFeatureName(){
return Feature.功能名称;
}

public void ExecuteDefaultCommand(){
RalvoDor.CadConsole.执行(Feature.默认命令);
}

/// <summary>
/// InvokeMethod reads MethodName, so set it before calling this.
/// </summary>
public void RegisterReadWrite(){
RalvoDor.CadContext.读写(new RalvoDor.CadContext.ReadWriteFunction(InvokeMethod));
}

public void InvokeNamedMethod(string name){
// The method name is captured in the closure, so each call can target a different method.
RalvoDor.CadContext.读写(new RalvoDor.CadContext.ReadWriteFunction(delegate (RalvoDor.事务存取 access)
{
ScriptHelper.InvokeInst(Target, name, new object[0]);
}));
}

private void InvokeMethod(RalvoDor.事务存取 access){
ScriptHelper.InvokeInst(Target, MethodName, new object[0]);
}
}}namespace ItemPages{
internal class ItemPageBuilder{private string key;public RalvoDor.应用 App;public string Title;public string Tag;public CoreSYS.Product Product;public RalvoDor.记忆支持 Memory;public System.Collections.Generic.List<FavoritesMenu.FavoritesPageBuilder> Items;private PageEditing.MainForm ownerForm;public ItemPageBuilder(string str){
this.Items=new List<FavoritesMenu.FavoritesPageBuilder>();
this.key=str;
}

public RalvoDor.ItemPage BuildPage(string path,PageEditing.MainForm may=null){
this.ownerForm=may;
// The page title is the path's directory name when App is null, otherwise the product name.
RalvoDor.ItemPage treePage123=new RalvoDor.ItemPage(this.App==null?CoreSYS.OSEnvironment.GetDirName(path):this.App.产品_.产品名称);
CoreSYS.LinqExp.SortSky<FavoritesMenu.FavoritesPageBuilder>(this.Items,new CoreSYS.LinqExp.SortPredicate<FavoritesMenu.FavoritesPageBuilder>(
delegate (FavoritesMenu.FavoritesPageBuilder first, FavoritesMenu.FavoritesPageBuilder second)
{return first.GroupInfo.排序 > second.GroupInfo.排序;}));

// Flat layout: each visible group adds a text header followed by its own items. Hidden groups
// still have their page built but are not added.
if(this.App!=null&&!this.App.产品_.菜单分组)
{
foreach(FavoritesMenu.FavoritesPageBuilder group in this.Items)
{
RalvoDor.ItemBase ib=new RalvoDor.ItemBase(group.GetDisplayName(), RalvoDor.ItemType.OnlyText,0, "");
ib.icoDir=path;
ib.icoFile=group.GroupInfo.图标;
RalvoDor.ItemPage itemp1=group.BuildItemPage(path,null);
if(!group.GroupInfo.是否隐藏)
{
treePage123.Items.Add(ib);
treePage123.Items.AddRange(itemp1.Items);
}
}
treePage123.EventListView+=new CoreUI.SkyListView.ListViewEventFunction(OnListViewEvent);
return treePage123;
}

string parentTag;
if(this.App==null)
parentTag=CoreSYS.OSEnvironment.GetDirName(path);
else
parentTag=this.App.产品_.产品名称;

// With exactly one group, its page is returned directly under the parent title. If that group is
// hidden, an empty page without the event handler is returned.
if(this.Items.Count==1)
{
if(!this.Items[0].GroupInfo.是否隐藏)
{
RalvoDor.ItemPage rtype=this.Items[0].BuildItemPage(path,may);
rtype.Text=parentTag;
return rtype;
}
return treePage123;
}

foreach(FavoritesMenu.FavoritesPageBuilder group in this.Items)
{
RalvoDor.ItemBase ib=new RalvoDor.ItemBase(group.GetDisplayName(), RalvoDor.ItemType.WithExtension,0, "");
ib.bodyPage=group.BuildItemPage(path,null);
ib.icoDir=path;
ib.icoFile=group.GroupInfo.图标;
// The key for a group shown as "Tools" is "Tools2".
string expName=ib.Text+"2";
ib.ExpFun=new RalvoDor.ItemBase.expFunction(delegate (bool isExp) {if(isExp){LanriNex.AppState.Engine.expNames.Add(expName);}else{LanriNex.AppState.Engine.expNames.Remove(expName);};LanriNex.AppState.Engine.Save();});
// The item starts expanded only when expNames holds exactly one matching entry.
if(LanriNex.AppState.Engine.expNames.Count(t=>t==expName)==1)
{
ib.isExp=true;
}
if(group.GroupInfo.是否隐藏)
continue;
treePage123.Items.Add(ib);
}
treePage123.EventListView+=new CoreUI.SkyListView.ListViewEventFunction(OnListViewEvent);
return treePage123;}

/// <summary>
/// Only left clicks are handled. Back or forward shows the owner form once and clears the
/// reference. Every other event goes to HandleItemAction.
/// </summary>
private void OnListViewEvent(CoreUI.SkyListView.EventDat arg){if(arg.MouseButtion!=System.Windows.Forms.MouseButtons.Left){return;}if(arg.type==CoreUI.SkyListView.EventType.返回按钮||arg.type==CoreUI.SkyListView.EventType.前进按钮){if(ownerForm!=null){ownerForm.Visible=true;ownerForm=null;};return;}FavoritesMenu.FavoritesPageBuilder.HandleItemAction(arg);}
}}
