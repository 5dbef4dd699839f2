/*
 * Drives the start panel, which is also reused as the game-over screen. LocalRun hides the logo
 * and game-over images and places four animated panels in bands one h1 (15% of the height) tall.
 * Show fills the best-score line from MiProgreso and fades the logo in. Show_GameOver also shows
 * the last run from Jugar_Root, fades the game-over image in and back out after a three-second
 * delay, and staggers the panels later. Hide slides the panels out.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ElPanel_Inicio : ElPanel
{
	public UiItemAnimacion anim_panel_logo;
	public UiItemAnimacion anim_panel_score;
	public UiItemAnimacion anim_panel_jugar;
	public UiItemAnimacion anim_panel_botones;

	// SCORE PANEL
	public Text text_last_score; 
	public Text text_best_score;
	public Image image_logo;
	public Image image_gameover;

	float logo_w;
	#region START
	public override void LocalRun()
	{
		logo_w = LasVariables.screen_size.x * 0.7f;

		image_logo.CrossFadeAlpha (0f, 0f, false);

		image_gameover.DOFade (0f, 0f);

		float h = LasVariables.screen_size.y;
		float h1 = LasVariables.screen_size.y * 0.15f;

		// For a 600x1000 screen, logo_w = 420 and yy0 = 500 - 420 = 80, so the logo is placed at y
		// = -40.
		float yy0 = h / 2f - logo_w;

		// LOGO
		anim_panel_logo.Run (new Vector2 (0f, -yy0 / 2f), new Vector2 (logo_w, logo_w));
		anim_panel_score.Run (new Vector2 (0f, -(h - h1 - h1-h1)), new Vector2 (LasVariables.screen_size.x, h1));
		// The play band sits at two h1, between the score band at three h1 and the buttons at one
		// h1.
		anim_panel_jugar.Run (new Vector2 (0f, -(h - h1 -h1)), new Vector2 (LasVariables.screen_size.x, h1));
		anim_panel_botones.Run (new Vector2 (0f, -(h - h1)), new Vector2 (LasVariables.screen_size.x, h1));
	}
	#endregion

	public override void Show()
	{
		gameObject.SetActive (true);

		// INICIALIZADORES
		text_last_score.text = string.Empty;
		text_best_score.text = "[BEST] SCORE: " + MiProgreso.best_score + ", LEVEL: " + MiProgreso.best_level;
		
		// Alpha is reset to zero first so the fade starts from invisible even after an earlier
		// show.
		image_logo.CrossFadeAlpha (0f, 0f, false);
		image_logo.CrossFadeAlpha (1f, LasVariables.time_intro, false);

		anim_panel_logo.Show();
		anim_panel_score.Show(0.1f); 
		anim_panel_jugar.Show(0.2f);
		anim_panel_botones.Show(0.3f);
	}

	public void Show_GameOver()
	{	
		gameObject.SetActive (true);

		// nivel - puntos
		text_last_score.text = "[LAST] SCORE: " + Jugar_Root.jugador_puntos + ", LEVEL: " + Jugar_Root.jugador_nivel;
		text_best_score.text = "[BEST] SCORE: " + MiProgreso.best_score + ", LEVEL: " + MiProgreso.best_level;

		//PANEL_GAME_OVER
		image_gameover.DOKill ();
		image_gameover.DOFade (1f, LasVariables.time_intro);
		image_gameover.DOFade (0f, LasVariables.time_intro / 2f).SetDelay (3f);

		image_logo.CrossFadeAlpha (0f, 0f, false);
		image_logo.CrossFadeAlpha (1f, LasVariables.time_intro, false);

		anim_panel_logo.Show ();
		anim_panel_score.Show (0.5f); 
		anim_panel_jugar.Show (0.6f);
		anim_panel_botones.Show (0.7f);
	}

	public override void Hide()
	{
		anim_panel_logo.Hide (0.15f);
		anim_panel_score.Hide (0.1f); 
		anim_panel_jugar.Hide (0.05f);
		anim_panel_botones.Hide ();
	}

}
