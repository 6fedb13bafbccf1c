/*
 * Serializable translation stages whose implicit values run from 0 for ConvertBeforeStep to 5 for
 * ConvertAfter.
 */
using System;

namespace Core.Model
{
    [Serializable]
    public enum TranslateStep
    {
        ConvertBeforeStep,
        Split,//分割
        Translate,
        Assemble,
        SaveFileLib,
        ConvertAfter
    }
}
