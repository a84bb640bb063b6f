/*
 * Loads the favorites command list from FavoritesConfig.xml in the run directory's 系统配置 folder
 * through XmlBase.Read, and fills in two default commands when the loaded list is null.
 */
using CoreSYS;
using System;
using System.Collections.Generic;

namespace LanriNex
{
    [Serializable]
    public class FavoritesConfig : XmlBase
    {
        public static new FavoritesConfig Read()
        {
            FavoritesConfig fa = XmlBase.Read(
       OSEnvironment.RunPath_Dir() +  "\\系统配置\\FavoritesConfig.xml", XmlIO<FavoritesConfig>.GetType(), () => new FavoritesConfig()) as FavoritesConfig;

            // Only a missing list gets the defaults; a list that is present but empty is kept as
            // it is.
            if (fa.Commands == null)
            {
                fa.Commands = new List<string>();
                fa.Commands.Add("addradialdim");
                fa.Commands.Add("addgeomorph");
            }
            return fa;
        }
        public List<string> Commands;
    }
}
