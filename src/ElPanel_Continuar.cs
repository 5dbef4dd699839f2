/*
 * Shows a "CONTINUE?" panel with a countdown. Show resets the count to 16 and starts AnimarTiempo,
 * which chains one-second text tweens through OnComplete until the count reaches zero, then calls
 * _jugar_ui.Continuar_Boton_Handler(false). CancelarCuentas breaks that chain by killing the text
 * tween. LocalRun sizes and places the three animated panels from the screen size.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ElPanel_Continuar : ElPanel
{
	public Jugar_Ui _jugar_ui;

	public UiItemAnimacion anim_panel_logo;
	public UiItemAnimacion anim_panel_score;
	public UiItemAnimacion anim_panel_botones;
	public Image image_gameover;

	float logo_w;

	// SCORE PANEL
	public Text text_last_score; 
	public Text text_best_score;

	int cuenta_tiempo = 10;

	#region START
	public override void LocalRun()
	{
		logo_w = LasVariables.screen_size.x * 0.7f;

		float h = LasVariables.screen_size.y;
		float h1 = LasVariables.screen_size.y * 0.15f;
		float yy0 = h / 2f - logo_w;

		// LOGO
		image_gameover.DOFade (0f, 0f);

		anim_panel_logo.Run (new Vector2 (0f, -yy0 / 2f), new Vector2 (logo_w, logo_w));
		// h1 is 15% of the screen height, so the score band sits three h1 up from the bottom
		// offset; for h = 1000, h1 = 150 and y = -550.
		anim_panel_score.Run (new Vector2 (0f, -(h - h1 - h1-h1)), new Vector2 (LasVariables.screen_size.x, h1));
		anim_panel_botones.Run (new Vector2 (0f, -(h - h1)), new Vector2 (LasVariables.screen_size.x, h1));
	}
	#endregion

	public override void Show()
	{

		// INICIALIZADORES
		cuenta_tiempo = 16;
		text_best_score.text = "CONTINUE?";
		text_last_score.text = ""+cuenta_tiempo;

		AnimarTiempo ();

		image_gameover.DOKill ();
		image_gameover.DOFade (0f, 0f);
		image_gameover.DOFade (1f, LasVariables.time_intro);

		gameObject.SetActive (true);

		anim_panel_logo.Show ();
		anim_panel_score.Show (0.1f); 
		anim_panel_botones.Show (0.3f);
	}
	public override void Hide()
	{
		anim_panel_logo.Hide (0.15f);
		anim_panel_score.Hide (0.1f); 
		anim_panel_botones.Hide ();
	}

	void AnimarTiempo()
	{
		if(cuenta_tiempo > 0)
		{
			cuenta_tiempo -= 1;
			// The first call turns 16 into 15, so the text counts from 16 down to 0 over about 16
			// seconds before the else branch runs.
			text_last_score.DOText (""+cuenta_tiempo, 1f, true, ScrambleMode.None, null).OnComplete (AnimarTiempo);
						
		}
		else
		{
			_jugar_ui.Continuar_Boton_Handler (false);
		}
	}

	public void CancelarCuentas()
	{
		// Killing without completing skips OnComplete, so AnimarTiempo is not called again.
		text_last_score.DOKill (false);
	}

}
