/*
 * Configures a single shop purchase button for one in-app product and reports clicks to a
 * subscriber. SetProductType has to be called to set the product, which fills the amount label and
 * the price text. A click passes the stored product type to ButtonClicked. The button listener is
 * attached in OnStart and detached in OnReleaseResources.
 */
using FootbalTycoon.Configs;
using FootbalTycoon.Domain;
using FootbalTycoon.Localisation;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Components.PlayerView;
using SyroLio.Core;
using SyroLio.Facebook;
using SyroLio.InApp;
using SyroLio.Localisation;
using SyroLio.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.ShopWindow
{
    public sealed class ShopButtonController : MGComponent
    {
        [SerializeField] private ExtendedButton _button;
        [SerializeField] private TextMeshProUGUI _text;
        [SerializeField] private Text _priceText;

        /// <summary>
        /// Receives the product type set by SetProductType. It is invoked through
        /// ActionUtils.SafeInvoke, which is what OnButtonClicked calls.
        /// </summary>
        public System.Action<InAppProductType> ButtonClicked;
        /// <summary>
        /// Wraps the price in parentheses with a leading space, so a price of "$0.99" becomes "
        /// ($0.99)".
        /// </summary>
        private const string kPriceFormat = " ({0})";

        private InAppProductType _productType;
        private InAppInfo _inAppInfo;

        protected override void OnStart()
        {
            base.OnStart();
            _button.PointerClick.AddListener(OnButtonClicked);            
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _button.PointerClick.RemoveListener(OnButtonClicked);            
        }

        public void SetProductType(InAppProductType productType)
        {
            _productType = productType;
            // The product must have an entry in InAppInfoMap, since its Amount is used for the
            // label.
            _inAppInfo = AppConfig.InApp.InAppInfoMap[productType];
            
            // The cache is updated only when the store is initialized; otherwise the label falls
            // back to the previously cached price string.
            if (MonoSingleton<InAppController>.Instance.IsInitialized())
            {
                UpdatedAppModel.Instance.InAppData.InAppCachedPrices[productType] =
                    MonoSingleton<InAppController>.Instance.GetLocalizedPriceString(productType);
            }
                
            // The purchase format gets the formatted amount and an empty string, and then every
            // parenthesis is removed from the result, because the price goes into the separate
            // price text.
            _text.text = string.Format(AppConfig.Texts.Shop.PurchaseButtonFormat, 
                UIService.FormatNumberByThousands(_inAppInfo.Amount), string.Empty).Replace("(", string.Empty).Replace(")", string.Empty);
            _priceText.text = string.Format(kPriceFormat,  UpdatedAppModel.Instance.InAppData.InAppCachedPrices[productType]);
        }

        private void OnButtonClicked()
        {
            ActionUtils.SafeInvoke(ButtonClicked, _productType);
        }
    }
}
