using System;
using System.Diagnostics.CodeAnalysis;

namespace Core.Model
{
    /// <summary>
    /// 接口的语言类型
    /// 0:简体中文
    /// 10:英语
    /// 20:繁体中文
    /// 30:俄语
    /// 40:日语
    /// 50:韩语
    /// 60:法语
    /// 70:德语
    /// 80:西班牙语
    /// 90:葡萄牙语
    /// 100:阿拉伯语
    /// 110:意大利语
    /// 120:泰语
    /// 130:越南语
    /// 140:老挝语
    /// 150:芬兰语
    /// 160:马来语
    /// 170:土耳其语
    /// 180:印度尼西亚语
    /// 190:希伯来语[i.e.现代希伯来语(ISO 639-1(2002))]
    /// 200:波兰语
    /// 210:荷兰语
    /// 220:挪威语
    /// 230:捷克语
    /// 240:丹麦语
    /// 250:保加利亚语
    /// 260:波斯语
    /// 270:维吾尔语
    /// 280:藏语
    /// 290:蒙古语
    /// 300:彝语
    /// 310:缅甸文
    /// 320:塞尔维亚语
    /// 330:印地语
    /// 340:柬埔寨语
    /// 350:泰米尔语
    /// 360:白俄罗斯语
    /// 380:乌尔都语
    /// 370:希腊语
    /// 
    /// </summary>
    [Serializable]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public enum LanguageType
    {
        /// <summary>
        /// 未定义
        /// </summary>
        undefined = 32766,
        /// <summary>
        /// 简体中文
        /// </summary>
        zs = 0,
        /// <summary>
        /// 英语
        /// </summary>
        en = 10,
        /// <summary>
        /// 繁体中文
        /// </summary>
        zt = 20,
        /// <summary>
        /// 俄语
        /// </summary>
        ru = 30,
        /// <summary>
        /// 日语
        /// </summary>
        ja = 40,
        /// <summary>
        /// 韩语
        /// </summary>
        ko = 50,
        /// <summary>
        /// 法语
        /// </summary>
        fr = 60,
        /// <summary>
        /// 德语
        /// </summary>
        de = 70,
        /// <summary>
        /// 西班牙语
        /// </summary>
        es = 80,
        /// <summary>
        /// 葡萄牙语
        /// </summary>
        pt = 90,
        /// <summary>
        /// 阿拉伯语
        /// </summary>
        ar = 100,
        /// <summary>
        /// 意大利语
        /// </summary>
        it = 110,
        /// <summary>
        /// 泰语
        /// </summary>
        th = 120,
        /// <summary>
        /// 越南语
        /// </summary>
        vi = 130,
        /// <summary>
        /// 老挝语
        /// </summary>
        lo = 140,
        /// <summary>
        /// 芬兰语
        /// </summary>
        fi = 150,
        /// <summary>
        /// 马来语
        /// </summary>
        ms = 160,
        /// <summary>
        /// 土耳其语
        /// </summary>
        tr = 170,
        /// <summary>
        /// 印度尼西亚语
        /// </summary>
        id = 180,
        /// <summary>
        /// 希伯来语[i.e.现代希伯来语(ISO 639-1(2002))]
        /// </summary>
        he = 190,
        /// <summary>
        /// 波兰语
        /// </summary>
        pl = 200,
        /// <summary>
        /// 荷兰语
        /// </summary>
        nl = 210,
        /// <summary>
        /// 挪威语
        /// </summary>
        no = 220,
        /// <summary>
        /// 捷克语
        /// </summary>
        cs = 230,
        /// <summary>
        /// 丹麦语
        /// </summary>
        da = 240,
        /// <summary>
        /// 保加利亚语
        /// </summary>
        bg = 250,
        /// <summary>
        /// 波斯语
        /// </summary>
        fa = 260,
        /// <summary>
        /// 维吾尔语
        /// </summary>
        ug = 270,
        /// <summary>
        /// 藏语
        /// </summary>
        bo = 280,
        /// <summary>
        /// 蒙古语
        /// </summary>
        mn = 290,
        /// <summary>
        /// 彝语
        /// </summary>
        ii = 300,
        /// <summary>
        /// 缅甸文
        /// </summary>
        my = 310,
        /// <summary>
        /// 塞尔维亚语
        /// </summary>
        sr = 320,
        /// <summary>
        /// 印地语
        /// </summary>
        hi = 330,
        /// <summary>
        /// 柬埔寨语
        /// </summary>
        km = 340,
        /// <summary>
        /// 泰米尔语
        /// </summary>
        ta = 350,
        /// <summary>
        /// 白俄罗斯语
        /// </summary>
        be = 360,
        /// <summary>
        /// 希腊语
        /// </summary>
        el = 370,
        /// <summary>
        /// 乌尔都语
        /// </summary>
        ur = 380
    }
}
