/*
 * Game-over popup. Awake localizes the title and the tips heading and picks one of three localized
 * tips at random. Start plays the defeat jingle and sets Time.timeScale to 0. Resize scales the
 * popup to the screen width, writing the scale both to the transform and to the tween's end value
 * so the opening animation lands on the same size.
 */
using UnityEngine;
using Facebook.MiniJSON;

public class GameOverPopupView : BasePopupView
{
		#region const
		public const string PRESS_CLOSE_BUTTON = "GameOverPopupView.pressCloseButton";
		#endregion

		#region public var
		public UILabel title;
        public UILabel tipsTitle;
        public UILabel tipsText;
		#endregion

		public GameOverPopupView ()
		{
		}

        protected override void Awake()
        {
            base.Awake();

			title.text = Branono.ServiceLocator.Instance.Localization.Get("Game Over");
            tipsTitle.text = Branono.ServiceLocator.Instance.Localization.Get("Tips");
            // Random.Range with int arguments excludes the upper bound, so tipIndex is 0, 1 or 2
            // and each case below is reachable.
            int tipIndex = Random.Range(0, 3);
            switch (tipIndex)
            {
                case 0:
                    tipsText.text = Branono.ServiceLocator.Instance.Localization.Get("The patch lets you go back to the level's last checkpoint.");
                    break;
                case 1:
                    tipsText.text = Branono.ServiceLocator.Instance.Localization.Get("The patch lets you keep your balloon's bonuses.");
                    break;
                case 2:
                    tipsText.text = Branono.ServiceLocator.Instance.Localization.Get("The patch lets you play again without waiting.");
                    break;
            }
        }

        protected override void Start()
        {
            base.Start();
            AudioEngine.Instance.PlaySound("Sounds/Fx/8 jingles/2b jingle defeat", false, 1f, null);
            // A time scale of 0 freezes time-scaled updates and physics while the popup is shown;
            // this view never sets it back.
            Time.timeScale = 0;
        }


        protected override void Resize()
        {
            GameObject background = transform.FindChild("background").gameObject;

            var manualHeight = transform.GetComponentInParent<UIRoot>().manualHeight;
            // The adjustment converts the NGUI sprite width into screen pixels.
            var pixelSizeAdjustment = 1.5f * manualHeight / GetComponent<UIPanel>().GetViewSize().y;
            // The ratio fits the background to 90% of the screen width. Example: manualHeight 640
            // and a view height of 640 give an adjustment of 1.5, so a 600-wide sprite is 400
            // screen pixels; on a 1080-pixel screen the ratio is 972 / 400 = 2.43, which the check
            // below caps at 1.2.
            popupRatio = (Screen.width * 0.9f) / (background.GetComponent<UISprite>().width / pixelSizeAdjustment);
            if (popupRatio > 1.2f)
            {
                popupRatio = 1.2f;
            }

            transform.localScale = new Vector3(popupRatio, popupRatio, 1);
            tweenScale.to = new Vector3(popupRatio, popupRatio, 1);

        }
}
