using Client.Common;
using Client.Controls.Base;
using Client.Modules.Components.Models;
using System;
using System.Linq;
using System.Windows;

namespace Client.Modules.Components.LocalHelper
{
    public static class Extessions
    {
        /// <summary>
        /// 输入参数为需要转为中英文的枚举  ,
        ///返回值为一个中英文字符拼接的string
        /// </summary>
        public static string ToDisplayDoubleLang(this string code)
        {
            // The prefix is added only when the code does not already contain it, so passing a
            // prefixed code does not double it.
            if (!code.Contains("EBilingualType"))
            {
                code = "EBilingualType" + code;
            }
            return LocalHelper.GetMenuHeaderWithTag(code, false);
        }

        /// <summary>
        /// 输入参数为国家语言 的简码，(zh-cn,en-us)
        ///返回值 为 该国家的显示名称
        /// </summary>
        public static string ToDisplayFlag(this string code)
        {
            return LocalHelper.GetFlagNameWithLangCode(code, false);
        }

        public static string ToDisplayTranslateMode(this string code)
        {
            return LocalHelper.GetMenuHeaderWithTag(code, false);
        }
        /// <summary>
        /// The secret level as a list item: its name, and the level in LdName.
        /// </summary>
        public static LangModel GetLangModel(this SecretLevel level)
        {
            return new LangModel { Name = level.ToAllMatchLangString(), LdName = level.ToString() };
        }

        /// <summary>
        /// 在UI线程上执行方法
        /// </summary>
        public static void RunWithUIDispatcher(this object target,Action action)
        {
            // Invoke blocks the caller until the action finishes on the UI thread; the target
            // argument is ignored.
            Application.Current.Dispatcher.Invoke(action);
        }
    }
}
