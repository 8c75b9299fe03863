/*
 * Drives a shared text panel that shows either the about text or the help text. Each OnEnable
 * builds a fresh CommonTextModel, loads its strings and subscribes to the close button, and
 * OnDisable removes that subscription. CommontextType must be set before Show, which picks the
 * title sprite and the content text. Any other type keeps the existing title and text and simply
 * shows the view.
 */
using UnityEngine;
using System;
using JsonObject = System.Collections.Generic.Dictionary<string, object>;

namespace VeldaRel.ArmourWarrior.UI
{
    public class CommonTextViewModel : MonoBehaviour
    {

        #region UI组件变量
        public CommonTextView View;
        public CommonTextModel Model;

        private COMMONTEXTTYPE commontextType;
        public COMMONTEXTTYPE CommontextType
        {
            get { return commontextType; }
            set { commontextType = value; }
        }
        



        #endregion




        #region 初始化
        void OnEnable()
        {
            Model = new CommonTextModel();
            Model.Init();          
            View.ClickCloseButtonEvent += OnClickCloseButton;          

        }

        public void Show()
        {
            if (CommontextType == COMMONTEXTTYPE.ABOUT)
            {            
                    View.Title.spriteName = "LabelGuanYu";
                    View.ContentLable.text = Model.GuanyuStr;                
            }
            else if (CommontextType == COMMONTEXTTYPE.HELP)
            {
                View.Title.spriteName = "LabelBangZhu";
                View.ContentLable.text = Model.HelpStr;
            }            
            View.Show();
        }

        public void Hide()
        {
            View.Hide();
        }

        void OnDisable()
        {
            View.ClickCloseButtonEvent -= OnClickCloseButton;
        }

        #endregion






        #region UI组件回调函数

        private void OnClickCloseButton(object sender, System.EventArgs e)
        {
            Hide();
        }


        #endregion




    }


}
