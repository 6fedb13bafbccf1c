/*
 * Identifies translation sources: the core and user memory libraries, many machine translation
 * engines and vendor variants, and the term base. Undefined at -1 and End at 990 are the lowest
 * and highest values.
 */
using System;

namespace Core.Model
{
    [Serializable]
    public enum TranslateEngineType
    {
        Undefined = -1,

        #region Core

        CoreMemoryLib = 0,

        #endregion

        #region 用户级

        /// <summary>
        /// UserMemoryLib is 10 and Term is 240 here, versus 1 and 3 in BuiltinEngineType, so values
        /// cannot be cast between the two enums.
        /// </summary>
        UserMemoryLib = 10,

        #endregion

        #region 引擎

        Uth = 20,//UTH引擎
        Sogou = 30,
        Google = 40,
        FanYiJun = 50,//有道神风

        //微译-国际工程Newtranx
        NewTranxNormal = 60,
        NewTranxInternationalProject = 70,
        NewTranxFinancial = 80,
        NewTranxLegalContract = 90,
        NewTranxPatent = 100,
        /// <summary>
        /// Vendor variants take consecutive values after a tens base, such as 110 to 113 and 130 to
        /// 135.
        /// </summary>
        NewTranxBiologicalMedicine = 110,
        NewTranxItCommunication = 111,
        NewTranxTravelingSpokenLanguage = 112,
        NewTranxNewsMedia = 113,

        Mt = 120,//优佳邦引擎

        AtmanMedical = 130,
        AtmanPolitical = 131,
        AtmanLaw = 132,
        AtmanPatentElectrical = 133,
        AtmanTechnology = 134,
        AtmanFinance = 135,

        //天译
        Niu = 140,
        Niu2 = 141,

        Baidu = 150,//百度翻译

        YouDao = 160,//有道
        Bing = 170,//Bing
        Papago = 180,//Papago
        Ali = 190,//Ali
        Yandex = 200,//Yandex
        Amazon = 210,//Amazon
        DeepL = 220,//DeepL

        OfflineNiu = 230,

        Term = 240,
        OfflineSogou = 250,

        #endregion

        End = 990
    }
}
