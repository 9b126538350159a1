/*
 * Shop popup that exposes a scroll view and a grid for product rows; Awake runs the base popup
 * setup first and then fills the title with the localized Shop text.
 */
using UnityEngine;


public class CurrencyShopPopupView : BasePopupView
{
		#region const
		public const string PRESS_CLOSE_BUTTON = "CurrencyShopPopupView.pressCloseButton";
		
		#endregion
		
		#region public var
		public UIScrollView scrollView;
        public UIGrid scrollContent;
		public UILabel title;
		#endregion
		
		public CurrencyShopPopupView ()
		{
						
		}

		protected override void Awake ()
        {
            base.Awake();
			title.text = Branono.ServiceLocator.Instance.Localization.Get ("Shop");
		}
}
