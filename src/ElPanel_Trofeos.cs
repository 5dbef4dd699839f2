/*
 * Shows the trophy list screen. LocalRun lays out the title, list and back bars by screen height
 * and makes the background transparent. Show builds or refreshes the buttons, then staggers the
 * bars in and fades the background up. Hide sends the bars out and fades the background. The
 * buttons are created on the first Show from four trophy arrays in a fixed order. Later calls only
 * re-run the existing buttons, so unlock changes appear without new instances.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using System.Collections.Generic;
public class ElPanel_Trofeos : ElPanel
{

	// Variable
	public Lib_Trofeos lib_trofeos;
    public Transform contenedor_trofeos;
    public GameObject prefab_trofeo;
    [Space]
    public UiItemAnimacion anim_panel_titulo;
    public UiItemAnimacion anim_panel_botones;
    public UiItemAnimacion anim_panel_back;
    public Image imagen_fondo;

    [Space]
    public List<ElItemLista_Trofeo> ListaBotones;

    bool preparado;
    int suma_botones;

    public override void LocalRun(){

        // Title and back bars take 15% of the screen height each and the list the rest, e.g. 1920
        // gives 288, 1344 and 288.
        float h = LasVariables.screen_size.y;

        float h_panel = h * 0.15f;
        float h_botones = h - h_panel*2f;

        anim_panel_titulo.Run(new Vector2(0f,0f),new Vector2(LasVariables.screen_size.x,h_panel));
        anim_panel_botones.Run(new Vector2(0f,-h_panel),new Vector2(LasVariables.screen_size.x,h_botones));
        // Places the back bar at y = -h + h_panel, e.g. -1632 for 1920, so it fills the bottom
        // 288.
        anim_panel_back.Run(new Vector2(0f,-h+h_panel),new Vector2(LasVariables.screen_size.x,h_panel));

        // A zero-length fade hides the background at once, so Show can fade it back to 1.
        imagen_fondo.DOFade(0f,0f);

    }

	public override void Show(){

        // Preparamos los tiems
        Preparar();

		gameObject.SetActive(true);

		// Delays of 0, 0.1 and 0.2 s bring the bars in from top to bottom.
		anim_panel_titulo.Show(0f);
        anim_panel_botones.Show(0.1f);
        anim_panel_back.Show(0.2f);
        imagen_fondo.DOFade(1f,0.5f);
	}
	public override void Hide(){
        // Moves the panel to the first sibling, so later siblings draw over it while it hides.
        transform.SetSiblingIndex(0);

        anim_panel_titulo.Hide(0f);
        anim_panel_botones.Hide(0f);
        anim_panel_back.Hide(0f);
        imagen_fondo.DOFade(0f,0.5f);
	}

    // ------------- Métodos locales
    void Preparar(){
        // Si ya ha sido preparado solo actualizamos
        if(preparado){
            // Buttons already exist, so only their icons and text are updated.
            Refrescar();
            return;
        }

        // Limpiamos el panel
        BorrarChilds(contenedor_trofeos);

        // Preparamos y guardamos los items y los que estan bloqueados
        Gen_ItemsLista_Trofeos(lib_trofeos.Lib_trofeos_puntos);
        Gen_ItemsLista_Trofeos(lib_trofeos.Lib_trofeos_nivel);
        Gen_ItemsLista_Trofeos(lib_trofeos.Lib_trofeos_combos);
        Gen_ItemsLista_Trofeos(lib_trofeos.Lib_trofeos_maniquis);

        preparado = true;
    }
    void Gen_ItemsLista_Trofeos(Lib_Trofeos_Item[] lista){

        foreach(Lib_Trofeos_Item item in lista){
                
            // Generamos
            GameObject go = Instantiate(prefab_trofeo,contenedor_trofeos);
            // suma_botones is a running index across all four arrays and is never reset, so each
            // button follows the ones before it.
            go.transform.SetSiblingIndex(suma_botones);
            ElItemLista_Trofeo boton = go.GetComponent<ElItemLista_Trofeo>();
                
            // An item shows its own icon if ok_save is set and the shared locked icon otherwise.
            Sprite sp = item.ok_save ? item.icono : lib_trofeos.icono_bloqueado;

            boton.item_lib = item;
            boton.Run(sp,item.copy_eng);
                
            ListaBotones.Add(boton);

            suma_botones ++;
        }

    }
    void Refrescar(){
        
        foreach(ElItemLista_Trofeo item in ListaBotones){

            // Refrescmos
            Lib_Trofeos_Item item_lib = item.item_lib;

            // Generamos el sprite adecuado
            Sprite sp = item_lib.ok_save ? item_lib.icono : lib_trofeos.icono_bloqueado;

            item.item_lib = item_lib;
            item.Run(sp,item_lib.copy_eng);

        }

    }
    void BorrarChilds(Transform parent){
        // DestroyImmediate drops childCount at once, so GetChild(0) reaches the next child; a
        // deferred Destroy would keep the count unchanged and loop forever.
        while(parent.childCount > 0){
            Transform hijo = parent.GetChild(0);
            DestroyImmediate(hijo.gameObject);
        }
    }
}
