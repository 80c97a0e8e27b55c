/*
 * Holds the shop button definitions and groups them into rows of two for the scroll list.
 * ShopButtonInfoList wraps one row, and ShopButtonInfo carries a button's label, style, payment
 * flag, target scene and click action.
 */
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;
using UnityEngine.Events;

namespace Torrenia.Fc.Shop
{
    public class ShopButtonModel
    {
        public ShopButtonInfo[] ButtonInfos;

        public ShopButtonInfoList[] GetButtonInfoList()
        {
            var infoList = new List<ShopButtonInfoList>();

            // i only advances inside the inner loop, so each pass takes up to two entries. For
            // example, five buttons give rows of 2, 2 and 1, and an empty array gives no rows.
            // ButtonInfos must be set, or reading its Length throws.
            for (int i = 0; i < ButtonInfos.Length;)
            {
                var buttonList = new List<ShopButtonInfo>();
                int j;

                for (j = 0; j < 2; j++)
                {
                    if (i >= ButtonInfos.Length)
                        break;

                    buttonList.Add(ButtonInfos[i]);
                    i++;
                }

                var info = new ShopButtonInfoList();
                info.Setinfo(buttonList.ToArray());
                infoList.Add(info);
            }

            return infoList.ToArray();
        }
    }

    public class ShopButtonInfoList
    {
        private ShopButtonInfo[] info;

        public ShopButtonInfo[] Info
        {
            get { return info; }
        }

        public void Setinfo(ShopButtonInfo[] info)
        {
            this.info = info;
        }
    }

    public class ShopButtonInfo
    {
        public enum ButtonType
        {
            Free,
            Payment
        }

        public ShopButtonInfo(string name, ButtonType type, bool isItemPayment, SceneManager.Scenes scenes,
                              UnityAction<object> buttonAction)
        {
            this.Name = name;
            this.Type = type;
            
            this.IsItemPayment = isItemPayment;
            this.NextScene = scenes;
            this.ButtonAction = buttonAction;
        }

        public string Name { get; set; }
        public ButtonType Type { get; set; }
        public bool IsItemPayment { get; set; }
        public SceneManager.Scenes NextScene { get; set; }
        public UnityAction<object> ButtonAction { get; set; }
    }
}
