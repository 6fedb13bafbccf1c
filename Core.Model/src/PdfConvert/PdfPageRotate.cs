/*
 * Serializable pair naming one PDF page and the angle to turn it by.
 */
using System;

namespace Core.Model.PdfConvert
{
    [Serializable]
    public class PdfPageRotate
    {
        public int PageNum { get; set; }

        /// <summary>
        /// 旋转角度值为：0、90、180、270
        /// </summary>
        public int RotateDegree { get; set; }
    }
}
