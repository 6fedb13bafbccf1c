/*
 * Turns export progress reports into a whole-number percentage and publishes it. Each report is
 * logged, rounded, stored on the file's view model when one is given, and broadcast with the local
 * event data as the "UpdateLocalTranslatePercent" message; the handler runs synchronously and
 * returns an already completed task.
 */
using Client.Common.ViewModel;
using Client.EntityModels.Login;
using Client.MapModels;
using Client.Modules.Components.Models;
using Lib.Log;
using System.Threading.Tasks;
using Client.Controls.Base;
using Core.ClientService.Client;
using Client.Service.StaticService;
using Prism.Events;
using Client.Common.Base;
using System.Windows;
using Prism.Interactivity.InteractionRequest;
using Client.Common;
using Core.ClientService.Model;
using Client.Service.WcfService;
using Client.Controls.Controls;
using System.Windows.Controls;
using Client.Modules.Components.Views;
using System.Windows.Forms;
using Core.ClientService.DataContract;
using Core.Model;
using NetRpc.Contract;
using static NetRpc.Contract.ServiceContract;

namespace Client.Modules.Components.ViewModels
{
    public partial class MemoriesAndFilesViewModel : ViewModelBase, IInteractionRequestAware
    {

        #region 导出



        /// <summary>
        /// 导出文件
        /// </summary>
        /// <returns></returns>
        private Task serv_TranlateAsyncHandler(StepInfo<CS_TranslateStep> arg, FileInfoVModel obj, LocalEventModel localdata)
        {
            Log.Info("导出文件 updatePercent:" + arg + "->" + arg.Percent);



            var percent = double.Parse(arg.Percent.ToString());


            if (obj!=null)
            {
                // Formatting with F0 rounds before parsing back, so 42.6 is stored as 43; a null
                // obj skips this step, but the broadcast still happens.
                obj.ExportPercent =  double.Parse((arg.Percent.ToString("F0")));
            }
           
            // The message payload is a tuple of the local event data and the rounded percent as
            // text, e.g. (localdata, "43").
            var data = (localdata, double.Parse(percent.ToString("F0")).ToString());
            "UpdateLocalTranslatePercent".NotifyObject(data);

            return Task.CompletedTask;
        }

        #endregion

    }
}
