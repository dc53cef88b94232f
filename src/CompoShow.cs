/*
 * Plays a timed composition show on a phase machine driven by Update. SetBaceEquip gives both
 * equipment copies the same icon and frame and hides them. BeginCompo clears the fade sprite and
 * starts the machine at BEGIN. Each phase waits on m_fTimer or an animation, then sets up tweens
 * for the next phase. IsEndCompoShow reports when the flash phase has finished.
 */
using UnityEngine;

public class CompoShow : MonoBehaviour {
	const float FADE_TIME = 4f;
	const float RECOMPO_TIME = 1f;
	const float BACE_LENGTH = 640;

	public UISprite m_spriteFade;

	public GameObject m_goCompoEquipA;
	public GameObject m_goCompoEquipB;

	private UISprite m_spriteCompoEquipAIcon;
	private UISprite m_spriteCompoEquipAFrame;
	private UISprite m_spriteCompoEquipBIcon;
	private UISprite m_spriteCompoEquipBFrame;

	public UISprite m_spriteJin;

	public GameObject m_goSceneC;

	private enum SHOW_PHASE
	{
		IGNORE,
		BEGIN,
		JIN,
		EQUIPMOVE,
		FLASH,
		END,
	}

	private float m_fLengthRate = 0f;

	private int m_iMatCount = 0;


	private bool m_bStart = false;
	private bool m_bEnd = false;
	private float m_fTimer = 0;
	private bool m_bRecompo = false;

	private SHOW_PHASE m_phanse = SHOW_PHASE.IGNORE;

	// Use this for initialization
	void Start () {

		m_goCompoEquipA.SetActive(false);
		m_goCompoEquipB.SetActive(false);
	}


	/// <summary>
	/// Caches the icon and frame sprites of both equipment objects, which later phases tween, so it
	/// must run before the show reaches EQUIPMOVE. Both copies get "WeaponIcon" for weapons,
	/// otherwise "AccessoryIcon", plus a frame chosen by rarity.
	/// </summary>
	public void SetBaceEquip(EquipInv eInv)
	{
		m_spriteCompoEquipAIcon = m_goCompoEquipA.transform.FindChild("CreatedItemIcon").GetComponent<UISprite>();
		m_spriteCompoEquipAFrame = m_goCompoEquipA.transform.FindChild("CreatedItemIconFrame").GetComponent<UISprite>();
		m_spriteCompoEquipBIcon = m_goCompoEquipB.transform.FindChild("CreatedItemIcon").GetComponent<UISprite>();
		m_spriteCompoEquipBFrame = m_goCompoEquipB.transform.FindChild("CreatedItemIconFrame").GetComponent<UISprite>();

		m_spriteCompoEquipAIcon.spriteName = (eInv.type == Const.EQUIP_TYPE_WEAPON ? "Weapon" : "Accessory") + "Icon";
		m_spriteCompoEquipAFrame.spriteName = Util.GetRealityFrameName(eInv.rarity);

		m_spriteCompoEquipBIcon.spriteName = m_spriteCompoEquipAIcon.spriteName;
		m_spriteCompoEquipBFrame.spriteName = m_spriteCompoEquipAFrame.spriteName;


		m_goCompoEquipA.SetActive(false);
		m_goCompoEquipB.SetActive(false);

		m_iMatCount = 0;
	}

	public void BeginRecompo()
	{
		// m_iMatCount is set to 0 by SetBaceEquip and never raised here, so this branch runs a
		// full BeginCompo. The other branch resets timer and flags but keeps the current phase.
		if ( m_iMatCount == 0 )
		{
			BeginCompo(false);
			return;
		}

		m_fLengthRate = 0f;

		m_bStart = true;
		m_fTimer = 0f;

		m_bEnd = false;

		m_bRecompo = true;
	}

	public void BeginCompo(bool bEquipScale = true)
	{
		m_fLengthRate = 1;

		m_bStart = true;

		// A duration of 0 sets the fade sprite fully transparent at once, so a previous flash
		// cannot stay visible.
		Util.UITweenerPreBegin(TweenAlpha.Begin(m_spriteFade.gameObject, 0f, 0f));

		m_fTimer = 0f;

		m_bEnd = false;

		m_bRecompo = false;

		m_phanse = SHOW_PHASE.BEGIN;
	}

	// Update is called once per frame
	void Update () {
		if ( m_bStart )
		{
			// m_fTimer holds the time spent in the current phase, and every transition resets it
			// to 0.
			m_fTimer += Time.deltaTime;

			switch( m_phanse )
			{
			case SHOW_PHASE.BEGIN:
				Util.PlaySpriteAnim1Shot(m_spriteJin,
				                         "CompoMozi",
				                         8);					


				// The animation starts only once, because the phase moves on in the same frame.
				m_phanse = SHOW_PHASE.JIN;
				m_fTimer = 0;
				break;

			case SHOW_PHASE.JIN:
				// Waits until the animation has finished and at least 0.4 s has passed.
				if( !Util.IsPlayingSpriteAnim(m_spriteJin) && m_fTimer > 0.4f )
				{
					m_phanse = SHOW_PHASE.EQUIPMOVE;


					// A starts 400 above and B 400 below, and both slide to the origin in 0.3 s.
					// Alpha is first forced to 0, then faded to 1 over 0.5 s.
					Util.SetPosY(m_goCompoEquipA.transform, 400f);
					Util.SetPosY(m_goCompoEquipB.transform, -400f);

					Util.UITweenerPreBegin(TweenPosition.Begin(m_goCompoEquipA, 0.3f, Vector3.zero), UITweener.Method.EaseOut);
					Util.UITweenerPreBegin(TweenPosition.Begin(m_goCompoEquipB, 0.3f, Vector3.zero), UITweener.Method.EaseOut);

					Util.UITweenerPreBegin(TweenAlpha.Begin(m_spriteCompoEquipAFrame.gameObject, 0f, 0f));
					Util.UITweenerPreBegin(TweenAlpha.Begin(m_spriteCompoEquipAIcon.gameObject, 0f, 0f));
					Util.UITweenerPreBegin(TweenAlpha.Begin(m_spriteCompoEquipBFrame.gameObject, 0f, 0f));
					Util.UITweenerPreBegin(TweenAlpha.Begin(m_spriteCompoEquipBIcon.gameObject, 0f, 0f));

					Util.UITweenerPreBegin(TweenAlpha.Begin(m_spriteCompoEquipAFrame.gameObject, 0.5f, 1f));
					Util.UITweenerPreBegin(TweenAlpha.Begin(m_spriteCompoEquipAIcon.gameObject, 0.5f, 1f));
					Util.UITweenerPreBegin(TweenAlpha.Begin(m_spriteCompoEquipBFrame.gameObject, 0.5f, 1f));
					Util.UITweenerPreBegin(TweenAlpha.Begin(m_spriteCompoEquipBIcon.gameObject, 0.5f, 1f));

					m_goCompoEquipA.SetActive(true);
					m_goCompoEquipB.SetActive(true);

					m_fTimer = 0f;

				}
				break;

			case SHOW_PHASE.EQUIPMOVE:
				// The wait of 0.4 s outlasts the 0.3 s slide. Scene C is then shown, the
				// grandparent of m_spriteJin is hidden, and the fade sprite turns opaque over 0.25
				// s.
				if( m_fTimer >= 0.4f )
				{
					m_goSceneC.SetActive(true);
					m_spriteJin.transform.parent.parent.gameObject.SetActive(false);

					m_phanse = SHOW_PHASE.FLASH;

					Util.UITweenerPreBegin(TweenAlpha.Begin(m_spriteFade.gameObject, 0.25f, 1f), UITweener.Method.Linear);

					m_fTimer = 0f;
				}
				break;

			case SHOW_PHASE.FLASH:
				// After 0.3 s the 0.25 s fade-in is complete, so the equipment disappears behind
				// an opaque sprite before it fades out over 0.3 s.
				if( m_fTimer >= 0.3f )
				{
					m_goCompoEquipA.SetActive(false);
					m_goCompoEquipB.SetActive(false);

					Util.UITweenerPreBegin(TweenAlpha.Begin(m_spriteFade.gameObject, 0.3f, 0f));

					m_phanse = SHOW_PHASE.END;

					m_bStart = false;
					m_bEnd = true;
				}
				break;

			case SHOW_PHASE.END:
				break;
			}
		}
		
	}


	/// <summary>
	/// Turns true as FLASH ends, while the 0.3 s fade-out may still be running.
	/// </summary>
	public bool IsEndCompoShow()
	{
		return m_bEnd;
	}
}
