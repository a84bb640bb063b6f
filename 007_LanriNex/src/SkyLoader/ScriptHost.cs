/*
 * Loads a CAD plug-in app and turns it into pages and menu commands. The app is either a folder of
 * C# sources compiled by CS-Script or a built library named in an XML config. Every host joins the
 * static Instances list, which the two Find methods search in order. LoadAssemblies sets
 * LoadedAssembly and Helper, then calls InitializeApp, which depends on both; if initialization
 * fails it clears them and sets HasError. InitializeApp finds the app class, gives it an
 * environment, invokes a member named by a table string, reads its memory property, and builds
 * LoadContext with one page per function group.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace SkyLoader
{
    internal class ScriptHost
    {
        /// <summary>
        /// Filled by the constructor; FindByAssembly and FindByPath return the first match in
        /// insertion order.
        /// </summary>
        public static List<ScriptHost> Instances = new List<ScriptHost>();

        /// <summary>
        /// Set together with LoadedAssembly and cleared with it when initialization reports errors;
        /// InitializeApp uses it to create objects and invoke members.
        /// </summary>
        public CSScriptLibrary.AsmHelper Helper;

        public Assembly LoadedAssembly;

        /// <summary>
        /// True for a source folder compiled by CS-Script, false for a built library found through
        /// GetLibraryPath; it also picks the work directory in InitializeApp.
        /// </summary>
        public bool CompileOnLoad;

        /// <summary>
        /// A folder of sources when CompileOnLoad is true, otherwise the XML config file read by
        /// GetLibraryPath.
        /// </summary>
        public string SourcePath;

        public PageEditing.MainForm MainForm;

        /// <summary>
        /// Set by LoadAssemblies: true after an exception or initialization errors, false after a
        /// clean load.
        /// </summary>
        public bool HasError;

        /// <summary>
        /// Replaced on every InitializeApp call; it collects the app, its memory object and one
        /// page per function group.
        /// </summary>
        public ItemPages.ItemPageBuilder LoadContext;

        /// <summary>
        /// A development app (a folder of sources) is compiled on load; a ribbon app is a built
        /// library. Every host is kept in Instances for the lookups below.
        /// </summary>
        public ScriptHost(string sourcePath, bool compileOnLoad)
        {
            SourcePath = sourcePath;
            CompileOnLoad = compileOnLoad;
            Instances.Add(this);
        }

        /// <summary>
        /// Compares references; a null argument matches the first host that has no assembly loaded.
        /// </summary>
        public static ScriptHost FindByAssembly(Assembly a)
        {
            foreach (ScriptHost item in Instances)
            {
                if (item.LoadedAssembly == a)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Exact, case-sensitive string comparison, so paths that differ only in case or separators
        /// do not match.
        /// </summary>
        public static ScriptHost FindByPath(string a)
        {
            foreach (ScriptHost item in Instances)
            {
                if (item.SourcePath == a)
                {
                    return item;
                }
            }
            return null;
        }

        public List<string> GetSourceFiles()
        {
            // Lists files under SourcePath with a table-string filter, sorted by name;
            // CompileSources and LoadAssemblies pass this list to CS-Script.
            return new CoreSYS.SkyDirectory(SourcePath, true, Resources2.StringTable.GetString2(20342), CoreSYS.SortType.NameAs).GetFileListText();
        }

        /// <summary>
        /// 功能区应用的库：SourcePath 是它的 插件配置.xml，库是其中 程序集 写的文件（相对平台目录，如 LanriNex.dll）
        /// </summary>
        public string GetLibraryPath()
        {
            // Throws if the config has no 程序集 element; backslashes become the platform separator
            // before the name is combined with the run directory.
            string name = System.Xml.Linq.XElement.Load(SourcePath).Element("程序集").Value.Trim();
            return Path.GetFullPath(Path.Combine(CoreSYS.OSEnvironment.RunPath_Dir(), name.Replace('\\', Path.DirectorySeparatorChar)));
        }

        public void SetFormVisible(bool a)
        {
            // Does nothing when the form was never created or has been closed.
            if (MainForm != null && !MainForm.IsDisposed)
            {
                MainForm.Visible = a;
            }
        }

        public void ShowForm()
        {
            try
            {
                // A disposed form is replaced by a new one; a live one is only focused.
                if (MainForm == null || MainForm.IsDisposed)
                {
                    MainForm = new PageEditing.MainForm();
                    // Without an active document the form keeps its default position and size.
                    if (LanveRix.CadUtil.doc != null)
                    {
                        int x = 0;
                        int y = 0;
                        int width = 0;
                        int height = 0;
                        int iWndStyle = 0;
                        int showState = 0;
                        const int leftgap = 20;
                        const int wolv_caption_topgap = 38;
                        CoreSYS.Steep.GetHnXY_OK(LanveRix.CadUtil.doc.Editor.Document.Window.Handle, ref x, ref y, ref width, ref height, ref iWndStyle, ref showState);
                        MainForm.Location = new Point(x + leftgap, y + wolv_caption_topgap);
                        // Width and height are reduced by x and y, so they act as right and bottom
                        // edges: x=100, width=1100 gives 1100-100-40=960 pixels wide.
                        MainForm.Size = new Size(width - x - leftgap * 2, height - y - wolv_caption_topgap * 2);
                    }
                    // The form is owned by the AutoCAD main window, and the project is loaded only
                    // after it is shown.
                    MainForm.Show(Autodesk.AutoCAD.ApplicationServices.Application.MainWindow);
                    MainForm.LoadProject(this);
                }
                else
                {
                    MainForm.Focus();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private List<ItemModel.ItemRecord> ParseErrors(string error_message)
        {
            List<ItemModel.ItemRecord> errors = new List<ItemModel.ItemRecord>();
            error_message = error_message.Replace(Resources2.StringTable.GetString2(2698), Resources2.StringTable.GetString2(2714));
            List<string> lines = error_message.Split('\n').ToList();
            List<ItemModel.ItemRecord> unparsed = new List<ItemModel.ItemRecord>();
            for (int i = 0; i < lines.Count; i++)
            {
                string[] parts = lines[i].Replace(Resources2.StringTable.GetString2(20350), Resources2.StringTable.GetString2(20360)).Split('ж');
                if (parts.Length == 2)
                {
                    string file = parts[0].Substring(0, parts[0].LastIndexOf('('));
                    string[] position = parts[0].Substring(parts[0].LastIndexOf('(') + 1).Split(',');
                    int line = int.Parse(position[0]);
                    int column = int.Parse(position[1]);
                    string message = parts[1];
                    if (!message.Contains(Resources2.StringTable.GetString2(20366)))
                    {
                        errors.Add(new ItemModel.ItemRecord(file, line, column, message));
                    }
                }
                else
                {
                    // A line that does not split in two becomes a record against SourcePath with
                    // line and column 0.
                    unparsed.Add(new ItemModel.ItemRecord(SourcePath + Resources2.StringTable.GetString2(20390), 0, 0, Resources2.StringTable.GetString2(20408) + parts[0] + Resources2.StringTable.GetString2(20472)));
                }
            }
            // Unparsed lines are returned only when nothing parsed, so a mix yields only the
            // parsed errors.
            if (unparsed.Count > 0 && errors.Count == 0)
            {
                return unparsed;
            }
            return errors;
        }

        /// <summary>
        /// Compiles only to check for errors, and the compiled result is discarded; an empty list
        /// means the sources compiled.
        /// </summary>
        public List<ItemModel.ItemRecord> CompileSources()
        {
            try
            {
                CSScriptLibrary.CSScript.CompileFiles(GetSourceFiles().ToArray());
            }
            catch (Exception ex)
            {
                return ParseErrors(ex.Message);
            }
            return new List<ItemModel.ItemRecord>();
        }

        public List<ItemModel.ItemRecord> LoadAssemblies()
        {
            try
            {
                if(CompileOnLoad == true)
                {
                    LoadedAssembly = CSScriptLibrary.CSScript.LoadFiles(GetSourceFiles().ToArray());
                    Helper = new CSScriptLibrary.AsmHelper(LoadedAssembly);
                }
                else
                {
                    try
                    {
                        LoadedAssembly = Assembly.LoadFile(GetLibraryPath());
                        Helper = new CSScriptLibrary.AsmHelper(LoadedAssembly);
                    }
                    catch (Exception)
                    {
                    }
                }
                // Errors reported here undo the load, so a host with HasError has neither an
                // assembly nor a helper.
                List<ItemModel.ItemRecord> errors = InitializeApp(true);
                if (errors.Count > 0)
                {
                    LoadedAssembly = null;
                    Helper = null;
                    HasError = true;
                    return errors;
                }
                HasError = false;
            }
            catch (Exception e)
            {
                // The exception text, joined with the failing method, is parsed like compiler
                // output; lines that do not match come back as records against SourcePath.
                HasError = true; return ParseErrors(e.Message.ToString() + Resources2.StringTable.GetString2(2626) + e.TargetSite.ToString() + Resources2.StringTable.GetString2(16932));
            }
            return new List<ItemModel.ItemRecord>();
        }

        /// <summary>
        /// Flag a picks the work directory: when true it is SourcePath for sources or GetDir of
        /// SourcePath for a library; when false it is always GetDir of SourcePath.
        /// </summary>
        public List<ItemModel.ItemRecord> InitializeApp(bool a)
        {
            List<ItemModel.ItemRecord> errors = new List<ItemModel.ItemRecord>();
            // With no assembly loaded this throws, and LoadAssemblies turns the exception into
            // error records.
            Type[] types = LoadedAssembly.GetTypes();
            LoadContext = new ItemPages.ItemPageBuilder(SourcePath);
            Type appType = null;
            Type[] array = types;
            foreach (Type candidateType in array)
            {
                // Only a direct subclass of RalvoDor.应用 counts, and the first one found is used; a
                // deeper subclass is not matched.
                if (candidateType.BaseType != null && candidateType.BaseType.FullName == "RalvoDor.应用")
                {
                    appType = candidateType;
                    break;
                }
            }
            if (appType == null)
            {
                errors.Add(new ItemModel.ItemRecord(Resources2.StringTable.GetString2(19594), 0, 0, Resources2.StringTable.GetString2(20536)));
                return errors;
            }
            // Created by full type name through Helper; the app type must also have the member
            // that is invoked below once the environment is set.
            object app = Helper.CreateObject(appType.FullName);
            Type instanceType = app.GetType();
            FieldInfo[] fields = instanceType.GetFields();
            if (instanceType.GetMember(Resources2.StringTable.GetString2(20582)).Length == 0)
            {
                errors.Add(new ItemModel.ItemRecord(SourcePath + Resources2.StringTable.GetString2(20390), 0, 0, Resources2.StringTable.GetString2(20596)));
                return errors;
            }
            FieldInfo[] array2 = fields;
            foreach (FieldInfo fieldInfo in array2)
            {
                // Family|FamANDAssem is 4|2 = 6, the Public access value, so only a public static
                // field with no other flags (not readonly or const) whose name matches a table
                // string selects the app.
                if (fieldInfo.Attributes == (FieldAttributes.Family | FieldAttributes.FamANDAssem | FieldAttributes.Static) && fieldInfo.Name == Resources2.StringTable.GetString2(20700))
                {
                    LoadContext.App = (app as RalvoDor.应用);
                    string runDir = CoreSYS.OSEnvironment.RunPath_Dir();
                    string workDir = runDir + Resources2.StringTable.GetString2(20706) + LoadContext.App.产品_.产品名称;
                    if (a)
                    {
                        if (CompileOnLoad)
                        {
                            workDir = SourcePath;
                        }
                        else
                        {
                            workDir = CoreSYS.OSEnvironment.GetDir(SourcePath);
                        }
                    }
                    else
                    {
                        workDir = CoreSYS.OSEnvironment.GetDir(SourcePath);
                    }
                    // Created if missing, so the environment never points at an absent folder.
                    if (!Directory.Exists(workDir))
                    {
                        CoreSYS.OSEnvironment.CreateDirectory(workDir);
                    }
                    LoadContext.App.环境_ = new RalvoDor.环境(runDir, workDir);
                    // Invoked only after 环境_ is set, so the app's entry code can already use its
                    // run and work directories.
                    Helper.InvokeInst(app, Resources2.StringTable.GetString2(20582));
                    break;
                }
            }
            // Still null when no field matched, or when the app object is not a RalvoDor.应用, since
            // the as cast then yields null.
            if (LoadContext.App == null)
            {
                errors.Add(new ItemModel.ItemRecord(SourcePath + Resources2.StringTable.GetString2(20390), 0, 0, Resources2.StringTable.GetString2(20720)));
                return errors;
            }
            PropertyInfo property = instanceType.GetProperty(Resources2.StringTable.GetString2(20862));
            if (property == null)
            {
                errors.Add(new ItemModel.ItemRecord(SourcePath + Resources2.StringTable.GetString2(20390), 0, 0, Resources2.StringTable.GetString2(20870)));
                return errors;
            }
            // Read with a null target, so the property must be static; a value that is not a 记忆支持
            // leaves Memory null.
            object value = property.GetValue(null, null);
            LoadContext.Memory = (value as RalvoDor.记忆支持);
            string assemblyHash = null;
            string assemblyPath = null;
            CoreSYS.Product product = null;
            array = types;
            // A second pass over the same types: every type carrying a 功能组Attribute becomes a
            // page, whatever its base type.
            foreach (Type groupType in array)
            {
                RalvoDor.功能组Attribute 功能组Attribute = RalvoDor.AttributeOp.GetFideldAttribute<RalvoDor.功能组Attribute>(groupType);
                if (功能组Attribute != null)
                {
                    object groupInstance = Helper.CreateObject(groupType.FullName);
                    // Path, MD5 hash and product come from the first group instance only and are
                    // shared by every later page and command.
                    if (assemblyHash == null)
                    {
                        assemblyPath = CoreSYS.OSEnvironment.RunPath_File(groupInstance);
                        assemblyHash = BaseLib.md5.md5_hash(assemblyPath);
                        product = new CoreSYS.Product(assemblyPath);
                    }
                    FavoritesMenu.FavoritesPageBuilder page = new FavoritesMenu.FavoritesPageBuilder(groupType.FullName, 功能组Attribute, groupInstance);
                    page.Hint = assemblyHash;
                    page.Label = assemblyPath;
                    page.Product = product;
                    // Reassigned for each group, so LoadContext ends with the last group's values,
                    // which are these shared ones.
                    LoadContext.Title = assemblyHash;
                    LoadContext.Tag = assemblyPath;
                    LoadContext.Product = product;
                    // GetMethods also returns public inherited methods such as ToString; methods
                    // without a 功能Attribute become toggle entries under their own name.
                    MethodInfo[] methods = groupType.GetMethods();
                    foreach (MethodInfo methodInfo in methods)
                    {
                        RalvoDor.功能Attribute methodAttribute2 = RalvoDor.AttributeOp.GetMethodAttribute<RalvoDor.功能Attribute>(methodInfo);
                        if (methodAttribute2 != null)
                        {
                            // A null or blank name falls back to the method name, written into the
                            // attribute object that GetMethodAttribute returned.
                            if (methodAttribute2.功能名称 == null || methodAttribute2.功能名称.Trim() == "")
                            {
                                methodAttribute2.功能名称 = methodInfo.Name;
                            }
                            ScriptMenus.MenuCommand item = new ScriptMenus.MenuCommand(methodAttribute2, groupInstance, Helper, LoadContext)
                            {
                                Hint = assemblyHash,
                                Description = assemblyPath,
                                Product = product,
                                MethodName = methodInfo.Name
                            };
                            page.Functions.Add(item);
                        }
                        else
                        {
                            ScriptMenus.MenuCommand item2 = new ScriptMenus.MenuCommand(methodInfo.Name, groupInstance, Helper, LoadContext)
                            {
                                Hint = assemblyHash,
                                Description = assemblyPath,
                                Product = product,
                                MethodName = methodInfo.Name
                            };
                            page.ToggleFunctions.Add(item2);
                        }
                    }
                    LoadContext.Items.Add(page);
                }
            }
            // Empty even when no function group exists; only a missing app class, entry member,
            // selecting field or memory property counts as an error.
            return errors;
        }
    }
}
