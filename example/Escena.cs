/*
 * Builds in code the whole object tree the game runs on, then wires the references between its
 * parts. That tree is a deactivated holder for templates, a UI canvas with five panels, and a
 * world of audio, particles, libraries, camera, platforms, weapons and player. Construir adds
 * Jugar_Ui and Jugar_Root, then runs Construir_Ui before Construir_Mundo, because the world step
 * reads the config and trophy panels that the UI step stores on ui. Within the world step the
 * mannequin library is made before any platform, since Plataforma<T> copies it into each one. The
 * static helpers create named objects under a parent and give them the tags, colliders and UI
 * components the game looks for.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene that the game's Unity scene holds, built in code. Art is blank: sprites, clips and
/// materials are named placeholders. UI positions follow the panels' own layout (top-left pivots).
/// Prefabs hang under an inactive object, so they never run nor get hit.
/// </summary>
public class Escena
{
	public Jugar_Root root;
	public Jugar_Ui ui;
	public RectTransform canvas;
	/// <summary>
	/// Consola checks that this YES text and all its parents are shown before it answers a continue
	/// command, so it must be the text inside the continue panel's button group.
	/// </summary>
	public Text boton_si;

	/// <summary>
	/// Parent of every template: list rows, mannequins, obstacles, platforms, kunais and the life
	/// coin. Construir deactivates it right after creating it.
	/// </summary>
	Transform prefabs;
	/// <summary>
	/// Must be set before the first Plataforma&lt;T&gt; call, which copies this reference into each
	/// platform it builds.
	/// </summary>
	Lib_Maniquis lib_maniquis;

	public static Escena Construir()
	{
		Escena _e = new Escena();
		// The holder goes to the scene root with no parent and is switched off at once, so
		// templates added under it later start inside an inactive branch.
		_e.prefabs = Objeto("prefabs", null, Vector3.zero).transform;
		_e.prefabs.gameObject.SetActive(false);

		// Jugar_Ui first: its Start lays out the panels before Jugar_Root's Start shows one.
		_e.ui = new GameObject("Jugar_Ui").AddComponent<Jugar_Ui>();
		// Root has to exist before Construir_Ui, which hands it to the settings panel.
		_e.root = new GameObject("Jugar_Root").AddComponent<Jugar_Root>();
		_e.ui._root = _e.root;
		// UI before world: Construir_Mundo casts ui._panel_config and ui._panel_trofeos, which are
		// assigned only at the end of Construir_Ui. In the other order those casts give null and
		// setting their libraries throws.
		_e.Construir_Ui();
		_e.Construir_Mundo();
		return _e;
	}

	// ------ UI
	void Construir_Ui()
	{
		canvas = Rect("Canvas", null);
		// Consola treats any rect under 1 unit wide or high as hidden and starts its screen walk
		// here, so the canvas needs a real size, here a 1080 by 1920 portrait one.
		canvas.sizeDelta = new Vector2(1080, 1920);
		ui.canvasRect = canvas;

		// Anim writes each new rect into the panel's own animation holder and dereferences it with
		// no check, so these holders must already exist on a freshly added panel component.
		ElPanel_Inicio _ini = Rect("panel_inicio", canvas).gameObject.AddComponent<ElPanel_Inicio>();
		_ini.image_logo = Anim(_ini.anim_panel_logo, "logo", _ini.transform).gameObject.AddComponent<Image>();
		RectTransform _score = Anim(_ini.anim_panel_score, "score", _ini.transform);
		_ini.text_last_score = Texto("last_score", _score, "");
		_ini.text_best_score = Texto("best_score", _score, "");
		Texto("game_new", Anim(_ini.anim_panel_jugar, "jugar", _ini.transform), "PLAY");
		RectTransform _botones = Anim(_ini.anim_panel_botones, "botones", _ini.transform);
		Texto("trofeos", _botones, "TROPHIES");
		Texto("config", _botones, "SETTINGS");
		// The game-over image sits straight under the panel, with no animation holder of its own.
		_ini.image_gameover = Rect("gameover", _ini.transform).gameObject.AddComponent<Image>();

		ElPanel_Jugar _jug = Rect("panel_jugar", canvas).gameObject.AddComponent<ElPanel_Jugar>();
		_jug._score_rectTransform = Rect("marcador", _jug.transform);
		_jug._text_vidas = Texto("vidas", _jug._score_rectTransform, "");
		_jug._text_puntos = Texto("puntos", _jug._score_rectTransform, "");
		_jug._text_nivel = Texto("nivel", _jug._score_rectTransform, "");
		// Each score text also carries a LayoutElement on the same object, so the panel can size
		// the three texts through these handles.
		_jug.layel_vidas = _jug._text_vidas.gameObject.AddComponent<LayoutElement>();
		_jug.layel_puntos = _jug._text_puntos.gameObject.AddComponent<LayoutElement>();
		_jug.layel_nivel = _jug._text_nivel.gameObject.AddComponent<LayoutElement>();
		ElSubPanel_Jugar_Trofeos _sub = Rect("trofeos", _jug.transform).gameObject.AddComponent<ElSubPanel_Jugar_Trofeos>();
		_sub.mi_rectTransform = (RectTransform)_sub.transform;
		// Exactly two trophy graphics; the array length and the loop bound must change together.
		_sub.trofeos_graficos = new TrofeoGrafico[2];
		for (int i = 0; i < 2; i++)
		{
			TrofeoGrafico _tg = new TrofeoGrafico();
			_tg._RectTransform = Rect("trofeo_" + i, _sub.transform);
			_tg._img = _tg._RectTransform.gameObject.AddComponent<Image>();
			// Each graphic is its own rect holding the Image, with a child text for its caption.
			_tg._text = Texto("texto", _tg._RectTransform, "");
			_sub.trofeos_graficos[i] = _tg;
		}
		_jug._panel_trofeos = _sub;

		ui.panel_popups = Rect("panel_popups", canvas).gameObject;
		ElPanel_PopUp_Puntos _pop = Rect("popup", ui.panel_popups.transform).gameObject.AddComponent<ElPanel_PopUp_Puntos>();
		_pop.popupRect = (RectTransform)_pop.transform;
		_pop.go_panel_A = Rect("A", _pop.transform).gameObject;
		_pop.go_panel_B = Rect("B", _pop.transform).gameObject;
		_pop.layel_A = _pop.go_panel_A.AddComponent<LayoutElement>();
		_pop.layel_B = _pop.go_panel_B.AddComponent<LayoutElement>();
		_pop.puntosText = Texto("puntos", _pop.go_panel_A.transform, "");
		_pop.comboText = Texto("combo", _pop.go_panel_B.transform, "");
		_pop.image_iconos = Rect("iconos", _pop.go_panel_B.transform).gameObject.AddComponent<Image>();
		_pop.go_image_iconos = _pop.image_iconos.gameObject;
		_pop._sprite_extra_life = new Sprite { name = "extra_life" };
		// The array holds five sprites, and index i takes the name at _combos[i]. The name list
		// and the array therefore must stay the same length, and the order of the names is the
		// order of the slots.
		_pop.sprites_combos = new Sprite[5];
		string[] _combos = { "combo_great", "combo_awesome", "combo_super", "combo_ultra", "combo_monster" };
		for (int i = 0; i < 5; i++) _pop.sprites_combos[i] = new Sprite { name = _combos[i] };
		_jug._panel_popup = _pop;

		ElPanel_Trofeos _tro = Rect("panel_trofeos", canvas).gameObject.AddComponent<ElPanel_Trofeos>();
		Texto("titulo", Anim(_tro.anim_panel_titulo, "titulo", _tro.transform), "TROPHIES");
		_tro.contenedor_trofeos = Rect("contenedor", Anim(_tro.anim_panel_botones, "lista", _tro.transform));
		Texto("inicio", Anim(_tro.anim_panel_back, "back", _tro.transform), "BACK");
		_tro.imagen_fondo = Rect("fondo", _tro.transform).gameObject.AddComponent<Image>();
		// The trophy row template lives under the inactive holder; the panel is given it as a
		// prefab and the container as the place for copies.
		ElItemLista_Trofeo _fila_tro = Rect("fila_trofeo", prefabs).gameObject.AddComponent<ElItemLista_Trofeo>();
		_fila_tro.img = Rect("icono", _fila_tro.transform).gameObject.AddComponent<Image>();
		_fila_tro.txt_copy = Texto("texto", _fila_tro.transform, "");
		_tro.prefab_trofeo = _fila_tro.gameObject;

		ElPanel_Config _cfg = Rect("panel_config", canvas).gameObject.AddComponent<ElPanel_Config>();
		_cfg._root = root;
		Texto("titulo", Anim(_cfg.anim_panel_titulo, "titulo", _cfg.transform), "SETTINGS");
		_cfg.contenedor_lista = Rect("contenedor", Anim(_cfg.anim_panel_botones, "lista", _cfg.transform));
		Texto("inicio", Anim(_cfg.anim_panel_back, "back", _cfg.transform), "BACK");
		_cfg.imagen_fondo = Rect("fondo", _cfg.transform).gameObject.AddComponent<Image>();
		// Consola's row and toggle commands look up config rows by their codigo_config and whether
		// they are shown, so the visible copies come from this template.
		ElItemLista_Config _fila_cfg = Rect("fila_config", prefabs).gameObject.AddComponent<ElItemLista_Config>();
		// The background Image sits on the row object itself, while the icon and text are
		// children.
		_fila_cfg.imagen_background = _fila_cfg.gameObject.AddComponent<Image>();
		_fila_cfg.img = Rect("icono", _fila_cfg.transform).gameObject.AddComponent<Image>();
		_fila_cfg.txt_copy = Texto("texto", _fila_cfg.transform, "");
		_fila_cfg.go_toggle = Rect("toggle", _fila_cfg.transform).gameObject;
		// Consola's toggle command flips the Toggle found on go_toggle and then reports the object
		// to the row, so the Toggle must be on this exact child.
		_fila_cfg.go_toggle.AddComponent<Toggle>();
		_cfg.prefab_btn = _fila_cfg.gameObject;

		ElPanel_Continuar _con = Rect("panel_continuar", canvas).gameObject.AddComponent<ElPanel_Continuar>();
		_con._jugar_ui = ui;
		_con.image_gameover = Anim(_con.anim_panel_logo, "logo", _con.transform).gameObject.AddComponent<Image>();
		RectTransform _con_score = Anim(_con.anim_panel_score, "score", _con.transform);
		_con.text_best_score = Texto("best_score", _con_score, "");
		_con.text_last_score = Texto("last_score", _con_score, "");
		RectTransform _con_botones = Anim(_con.anim_panel_botones, "botones", _con.transform);
		// Keeps the YES text so Consola can test it.
		boton_si = Texto("si", _con_botones, "YES");
		Texto("no", _con_botones, "NO");

		ui._panel_inicio = _ini;
		ui._panel_jugar = _jug;
		ui._panel_trofeos = _tro;
		ui._panel_config = _cfg;
		ui._panel_continuar = _con;
		// LosPaneles lists the five panels in the same order they were built: start, play,
		// trophies, settings, continue.
		ui.LosPaneles = new ElPanel[] { _ini, _jug, _tro, _cfg, _con };
	}

	// ------ Mundo
	void Construir_Mundo()
	{
		root._audiosource = root.gameObject.AddComponent<AudioSource>();
		// Every public field of LosAudioClips of type AudioClip gets a clip named after the field;
		// other field types are skipped and handled by hand below. SetValue needs root._clips to
		// already hold an instance.
		foreach (FieldInfo _f in typeof(LosAudioClips).GetFields())
		{
			if (_f.FieldType == typeof(AudioClip)) _f.SetValue(root._clips, new AudioClip { name = _f.Name });
		}
		// The voice clips form an array, which the type filter above passes over, so they are
		// filled here.
		root._clips.combo_voice = new[] { new AudioClip { name = "combo_voice_great" }, new AudioClip { name = "combo_voice_awesome" } };
		// Unlike the clip loop, there is no type filter. Every public field of LasParticulas gets
		// a ParticleSystem on its own root-level object, so a field of any other type would make
		// SetValue throw.
		foreach (FieldInfo _f in typeof(LasParticulas).GetFields())
		{
			_f.SetValue(root._particulas, Objeto(_f.Name, null, Vector3.zero).AddComponent<ParticleSystem>());
		}
		root._jugar_ui = ui;

		Lib_Configs _lib_configs = root.gameObject.AddComponent<Lib_Configs>();
		_lib_configs.lib = new[] { Config("musica", "MUSIC"), Config("sound_fx", "SOUND FX"), Config("vibracion", "VIBRATION") };
		// One Lib_Configs instance is shared by the progress data and the settings panel, so both
		// read the same three entries.
		root.mi_progreso.lib_configs = _lib_configs;
		((ElPanel_Config)ui._panel_config).lib_configs = _lib_configs;

		root.lib_trofeos = root.gameObject.AddComponent<Lib_Trofeos>();
		root.lib_trofeos.icono_bloqueado = new Sprite { name = "trofeo_bloqueado" };
		// One trophy per category, each with its threshold in valor: 100 points, level 2, a combo
		// of 3, 10 mannequins.
		root.lib_trofeos.Lib_trofeos_puntos = new[] { Trofeo("puntos_100", "SCORE 100 POINTS", 100) };
		root.lib_trofeos.Lib_trofeos_nivel = new[] { Trofeo("nivel_2", "CLEAR LEVEL 2", 2) };
		root.lib_trofeos.Lib_trofeos_combos = new[] { Trofeo("combo_3", "COMBO OF 3", 3) };
		root.lib_trofeos.Lib_trofeos_maniquis = new[] { Trofeo("maniquis_10", "BREAK 10 MANNEQUINS", 10) };
		((ElPanel_Trofeos)ui._panel_trofeos).lib_trofeos = root.lib_trofeos;

		// The camera stands at z -20, five units behind the player placed at z -15 below, and 3
		// units above it. It is pitched 10 degrees about x, so it looks slightly down.
		GameObject _camara = Objeto("Main Camera", null, new Vector3(0, 4, -20));
		// The MainCamera tag lets the game find this camera by tag.
		_camara.tag = "MainCamera";
		_camara.transform.eulerAngles = new Vector3(10, 0, 0);
		_camara.AddComponent<Camera>();
		root._jugar_camara = _camara.AddComponent<Jugar_Camara>();
		root._jugar_camara._transform = _camara.transform;

		lib_maniquis = Objeto("Lib_Maniquis", null, Vector3.zero).AddComponent<Lib_Maniquis>();
		lib_maniquis.maniquis = new[] { Item(Maniqui("maniqui", 10, false, Tipo_Sonido.MANIQUI_COMUN)) };
		lib_maniquis.maniquis_especiales = new[] { Item(Maniqui("maniqui_gong", 20, true, Tipo_Sonido.GONG)) };
		// Obstacles differ only in the tag on their body; the game tells soft from hard by that
		// tag.
		lib_maniquis.obstaculos = new[] { Item(Obstaculo("obstaculo_suave", "NOT_SUAVE")), Item(Obstaculo("obstaculo_duro", "NOT_DURO")) };
		lib_maniquis.moneda_vida = Objeto("moneda_vida", prefabs, Vector3.zero);
		lib_maniquis.moneda_vida.AddComponent<Moneda>();
		// The life coin is a template with a Moneda component and a collider tagged MONEDA, radius
		// 0.6.
		Collider_Con(lib_maniquis.moneda_vida, "MONEDA", 0.6f);

		Lib_Plataformas _lib_plataformas = Objeto("Lib_Plataformas", null, Vector3.zero).AddComponent<Lib_Plataformas>();
		Plataforma_Jefe1 _jefe1 = Plataforma<Plataforma_Jefe1>("plataforma_jefe1");
		// Ten pivots spaced 36 degrees apart on a circle of radius 6 around the platform. i = 0
		// gives (0, 0, 6), and i = 1 gives about (3.53, 0, 4.85).
		for (int i = 0; i < 10; i++)
		{
			float _a = i * 36f * Mathf.PI / 180f;
			Objeto("pivo_" + i, _jefe1.parent_items, new Vector3(6f * (float)System.Math.Sin(_a), 0, 6f * Mathf.Cos(_a)));
		}
		_jefe1.parent_pos_vidas = Objeto("pos_vidas", _jefe1.transform, Vector3.zero).transform;
		// Two life spots, 3 units either side of the boss platform's centre.
		Objeto("pos_vida_0", _jefe1.parent_pos_vidas, new Vector3(3, 0, 0));
		Objeto("pos_vida_1", _jefe1.parent_pos_vidas, new Vector3(-3, 0, 0));

		Plataforma_Jefe_Mascara _mascara = Plataforma<Plataforma_Jefe_Mascara>("plataforma_jefe_mascara");
		GameObject _jefe = Objeto("jefe_mascara", _mascara.transform, new Vector3(0, 2, 0));
		// The mask boss sits 2 units up with a large collider, radius 4, tagged JEFE_MASCARA.
		Collider_Con(_jefe, "JEFE_MASCARA", 4f);
		_mascara._jefe_mascara = _jefe.AddComponent<Jefe_Mascara>();
		// The boss keeps a back reference to its platform.
		_mascara._jefe_mascara._plataforma = _mascara;
		_mascara._jefe_mascara.pivo = Objeto("pivo", _jefe.transform, Vector3.zero).transform;
		// Bones form a chain pivo, bone_B, bone_C, each a child of the one before, so moving a
		// parent carries the rest.
		_mascara._jefe_mascara.bone_B = Objeto("bone_B", _mascara._jefe_mascara.pivo, Vector3.zero).transform;
		_mascara._jefe_mascara.bone_C = Objeto("bone_C", _mascara._jefe_mascara.bone_B, Vector3.zero).transform;
		_mascara._jefe_mascara.sonido_golpe = new AudioClip { name = "jefe_golpe" };
		_mascara._jefe_mascara.sonido_risa = new AudioClip { name = "jefe_risa" };

		// The three platform lists are normal, boss, and tougher boss; each entry wraps a
		// template's GameObject.
		_lib_plataformas.plataformas = new[] { Plataforma_Item(Plataforma<Plataforma_Radial>("plataforma_radial")), Plataforma_Item(Plataforma<Plataforma_Matriz>("plataforma_matriz")) };
		_lib_plataformas.plataformas_jefes = new[] { Plataforma_Item(_jefe1) };
		_lib_plataformas.plataformas_jefes_bravos = new[] { Plataforma_Item(_mascara) };

		root._parent_plataformas = Objeto("Parent_Plataformas", null, Vector3.zero).AddComponent<Parent_Plataformas>();
		root._parent_plataformas._root = root;
		root._parent_plataformas.lib_plataformas = _lib_plataformas;

		Lib_Armas _lib_armas = Objeto("Lib_Armas", null, Vector3.zero).AddComponent<Lib_Armas>();
		_lib_armas.armas = new Arma_Lib_Item[3];
		for (int i = 0; i < 3; i++)
		{
			// Three kunai templates, each with its own trail and a material named by its index.
			Proyectil _kunai = Objeto("kunai_" + i, prefabs, Vector3.zero).AddComponent<Proyectil>();
			_kunai._trail = _kunai.gameObject.AddComponent<TrailRenderer>();
			_kunai._trail.material = new Material { name = "estela_" + i };
			_lib_armas.armas[i] = new Arma_Lib_Item { prefab = _kunai.gameObject };
		}
		root._jugador = Objeto("Jugador", null, new Vector3(0, 1, -15)).AddComponent<Jugador>();
		root._jugador._root = root;
		root._jugador.lib_armas = _lib_armas;
		// The player starts with the first weapon's template.
		root._jugador.prefab_Kunai = _lib_armas.armas[0].prefab;
		root._jugador_transform = root._jugador.transform;
	}

	/// <summary>
	/// Builds a mannequin template. A root holds golpeable, the part that can be hit, and a
	/// separate colliders child, which is left empty here. The body always carries the MANIQUI
	/// collider and a Maniqui_Collider that points back to the Maniqui.
	/// </summary>
	GameObject Maniqui(string _nombre, int _puntos, bool _rompible, Tipo_Sonido _sonido)
	{
		Maniqui _m = Objeto(_nombre, prefabs, Vector3.zero).AddComponent<Maniqui>();
		_m.puntos = _puntos;
		_m.es_rompible = _rompible;
		_m.tipo_sonido = _sonido;
		_m.item_golpeable = Objeto("golpeable", _m.transform, Vector3.zero).transform;
		_m.item_colliders = Objeto("colliders", _m.transform, Vector3.zero).transform;
		Transform _padre_cuerpo = _m.item_golpeable;
		// A breakable one puts its body under completo and gets two pieces stacked at heights 1.5
		// and 0.5, which serve as its models. A plain one uses the body itself as its only model.
		if (_rompible)
		{
			_m.completo = Objeto("completo", _m.item_golpeable, Vector3.zero).transform;
			_m.pedasos = Objeto("pedasos", _m.item_golpeable, Vector3.zero).transform;
			_m.modelos = new[] { Objeto("pedaso_0", _m.pedasos, new Vector3(0, 1.5f, 0)).transform, Objeto("pedaso_1", _m.pedasos, new Vector3(0, 0.5f, 0)).transform };
			_padre_cuerpo = _m.completo;
		}
		GameObject _cuerpo = Objeto("cuerpo", _padre_cuerpo, new Vector3(0, 1, 0));
		Collider_Con(_cuerpo, "MANIQUI", 0.6f);
		_cuerpo.AddComponent<Maniqui_Collider>().mi_maniqui = _m;
		if (!_rompible) _m.modelos = new[] { _cuerpo.transform };
		return _m.gameObject;
	}

	GameObject Obstaculo(string _nombre, string _tag)
	{
		// An obstacle is a bare root with one tagged body 1 unit up; it has no component of its
		// own.
		GameObject _o = Objeto(_nombre, prefabs, Vector3.zero);
		Collider_Con(Objeto("cuerpo", _o.transform, new Vector3(0, 1, 0)), _tag, 0.6f);
		return _o;
	}

	/// <summary>
	/// Gives each platform an item parent, a whole model with a Renderer, and two materials named
	/// after it with _a and _b. It also gives two Renderer pieces at x = i * 2 - 1, that is -1 and
	/// 1.
	/// </summary>
	T Plataforma<T>(string _nombre) where T : Plataforma
	{
		T _p = Objeto(_nombre, prefabs, Vector3.zero).AddComponent<T>();
		_p.lib_maniquis = lib_maniquis;
		_p.parent_items = Objeto("items", _p.transform, Vector3.zero).transform;
		_p.plataforma_completa = Objeto("completa", _p.transform, Vector3.zero);
		_p._renderer = _p.plataforma_completa.AddComponent<Renderer>();
		_p.materiales = new[] { new Material { name = _nombre + "_a" }, new Material { name = _nombre + "_b" } };
		_p.plataforma_pedasos = Objeto("pedasos", _p.transform, Vector3.zero);
		_p.pedasos = new Transform[2];
		for (int i = 0; i < 2; i++)
		{
			_p.pedasos[i] = Objeto("pedaso_" + i, _p.plataforma_pedasos.transform, new Vector3(i * 2 - 1, 0, 0)).transform;
			_p.pedasos[i].gameObject.AddComponent<Renderer>();
		}
		return _p;
	}

	// ------ Ayudas
	static GameObject Objeto(string _nombre, Transform _padre, Vector3 _pos)
	{
		GameObject _go = new GameObject(_nombre);
		// SetParent with false keeps local values, and a null parent leaves the object at the
		// scene root. The position is then set as local, so _pos is always relative to the parent.
		_go.transform.SetParent(_padre, false);
		_go.transform.localPosition = _pos;
		return _go;
	}

	static RectTransform Rect(string _nombre, Transform _padre)
	{
		// Passing typeof(RectTransform) makes the new object's transform a RectTransform, which is
		// why the cast below holds.
		GameObject _go = new GameObject(_nombre, typeof(RectTransform));
		_go.transform.SetParent(_padre, false);
		return (RectTransform)_go.transform;
	}

	static Text Texto(string _nombre, Transform _padre, string _texto)
	{
		Text _t = Rect(_nombre, _padre).gameObject.AddComponent<Text>();
		_t.text = _texto;
		return _t;
	}

	static RectTransform Anim(UiItemAnimacion _anim, string _nombre, Transform _padre)
	{
		// The rect is stored in the animation holder and returned, so the caller can hang children
		// under it.
		_anim.rectTransform = Rect(_nombre, _padre);
		return _anim.rectTransform;
	}

	static void Collider_Con(GameObject _go, string _tag, float _radio)
	{
		_go.tag = _tag;
		// Tag and collider always go together on the same object, so anything hit can be told
		// apart by its tag.
		_go.AddComponent<Collider>().radius = _radio;
	}

	static Maniqui_Lib_Item Item(GameObject _prefab) => new Maniqui_Lib_Item { prefab = _prefab };
	static Plataforma_Lib_Item Plataforma_Item(Plataforma _p) => new Plataforma_Lib_Item { prefab = _p.gameObject };

	static Lib_Configs_Item Config(string _cod, string _copy) =>
		new Lib_Configs_Item { cod = _cod, copy_eng = _copy, icono = new Sprite { name = "icono_" + _cod }, valor_ini = true };

	static Lib_Trofeos_Item Trofeo(string _cod, string _copy, int _valor) =>
		new Lib_Trofeos_Item { cod = _cod, copy_eng = _copy, valor = _valor, icono = new Sprite { name = "trofeo_" + _cod } };
}
