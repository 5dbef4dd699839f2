/*
 * Places mannequins and obstacles on 12 spokes 30 degrees apart around the platform centre. Each
 * spoke is an Item_Malla_Radial whose suma_items counts the items on it and sets the next item's
 * distance, giving slots at 8, 5.5 and 3 units from the centre. Full spokes leave
 * malla_disponibles. SetUp_Maniquis sets maniquis to the full total up front and records in giros
 * every spoke angle that holds a mannequin. On_Maniqui_Hit counts down and updates giros, and
 * completes the level at the last mannequin.
 */
using System.Collections.Generic;
using UnityEngine;

public class Plataforma_Radial : Plataforma {

    /// <summary>
    /// Spokes are indexed by id; the entries are class instances, so counter changes made through a
    /// fetched item stay in the list.
    /// </summary>
    public List<Item_Malla_Radial> malla_radial = new List<Item_Malla_Radial>();
    public List<int> malla_disponibles = new List<int>();

    public override void SetUp_Maniquis() {

        SetUp_MallaRadial();
        giros = new List<float>();

        // maniquis holds the regular plus special count from the start, and the loops below do not
        // increment it; CalcEsp reads it, so it must follow CalcRes.
        maniquis = CalcRes();
        int cant_maniquis_especiales = CalcEsp();

        for(int i=0; i<(maniquis - cant_maniquis_especiales) ; i++) {

            int malla_id = malla_disponibles[ Random.Range(0, malla_disponibles.Count) ];
            Item_Malla_Radial itemMalla = malla_radial[malla_id];

            Maniqui_Lib_Item item = lib_maniquis.maniquis[Random.Range(0,lib_maniquis.maniquis.Length)];

            GameObject item_go = item.prefab;
            GameObject item_clon = Instantiate(item_go,
                                                            transform.position,
                                                            transform.rotation);
            item_clon.name = "item_" + (30f*i);
            item_clon.transform.parent = parent_items;
            // Rotate turns the item onto its spoke, then Translate moves it in its own local
            // space, backward along that spoke.
            item_clon.transform.Rotate(Vector3.up, itemMalla.giro);

            // With 0, 1 or 2 items already on the spoke, the distance is 8, 5.5 or 3.
            float distancia = 8f - (itemMalla.suma_items * 2.5f);
            item_clon.transform.Translate(-Vector3.forward * distancia);

            Maniqui mi_maniqui = item_clon.GetComponent<Maniqui>();
            mi_maniqui._item_malla = malla_id;
            mi_maniqui._plataforma = this;
            mi_maniqui.Run();
            itemMalla.suma_items++;

            if (!giros.Contains(itemMalla.giro)) {
                giros.Add(itemMalla.giro);
            }

            // Three items fill a spoke, so no later pick can add a fourth, closer slot.
            if(itemMalla.suma_items >= 3) {
                malla_disponibles.Remove(malla_id);
            }

        }

        Crear_ManiquisEspeciales(cant_maniquis_especiales);

        Crear_Obstaculos();
    }

    void Crear_ManiquisEspeciales(int _cant) {

        for(int i=0; i<_cant; i++) {
            
            int malla_id = malla_disponibles[ Random.Range(0, malla_disponibles.Count) ];
            Item_Malla_Radial itemMalla = malla_radial[malla_id];

            Maniqui_Lib_Item item = lib_maniquis.maniquis_especiales[Random.Range(0,lib_maniquis.maniquis_especiales.Length)];

            GameObject item_go = item.prefab;
            GameObject item_clon = Instantiate(item_go,
                                                            transform.position,
                                                            transform.rotation);
            item_clon.name = "item_" + (30f*i);
            item_clon.transform.parent = parent_items;
            item_clon.transform.Rotate(Vector3.up, itemMalla.giro);

            float distancia = 8f - (itemMalla.suma_items * 2.5f);
            item_clon.transform.Translate(-Vector3.forward * distancia);

            Maniqui mi_maniqui = item_clon.GetComponent<Maniqui>();
            mi_maniqui._item_malla = malla_id;
            mi_maniqui._plataforma = this;
            mi_maniqui.Run();
            itemMalla.suma_items++;

            if (!giros.Contains(itemMalla.giro)) {
                giros.Add(itemMalla.giro);
            }

            if(itemMalla.suma_items >= 3) {
                malla_disponibles.Remove(malla_id);
            }

        }
    }

    void Crear_Obstaculos() {
        
        // Places 0 to 2 obstacles.
        int cantidad = Random.Range(0,3);

        for(int i=0; i<cantidad; i++) {

            int malla_id = malla_disponibles[ Random.Range(0, malla_disponibles.Count) ];
            Item_Malla_Radial itemMalla = malla_radial[malla_id];
           
            Maniqui_Lib_Item item = lib_maniquis.obstaculos[Random.Range(0,lib_maniquis.obstaculos.Length)];

            GameObject item_go = item.prefab;
            GameObject item_clon = Instantiate(item_go, transform.position, transform.rotation);
                                                          
            
            item_clon.transform.parent = parent_items;
            item_clon.transform.Rotate(Vector3.up, itemMalla.giro);

            

            float distancia = 8f - (itemMalla.suma_items * 2.5f);
            item_clon.transform.Translate(-Vector3.forward * distancia);

            lista_items_volatiles.Add(item_clon.transform);
            itemMalla.suma_items++;
            // obstaculos lets On_Maniqui_Hit tell when only obstacles remain on a spoke.
            itemMalla.obstaculos++;
            // A spoke that holds an obstacle closes at two items instead of three.
            if(itemMalla.suma_items >= 2) {
                malla_disponibles.Remove(malla_id);
            }
            
        }
    }

    void SetUp_MallaRadial() {
        // Appends ids 0 to 11 at angles 0 to 330.
        for(int i=0; i<12; i++) {

            Item_Malla_Radial item = new Item_Malla_Radial();

            item.id = i;
            item.giro = i * 30;

            malla_radial.Add(item);
            malla_disponibles.Add(item.id);
        }
    }

    int CalcRes() {
        // Level 7 gives n = 2 and a max of 10, so 1 to 9 mannequins; the max is capped at 24, so
        // there are at most 23.
        int n = Mathf.FloorToInt(Jugar_Root.jugador_nivel/5) + 1;
        int min = 1;
        int max = n * 5;
        if(max > 24) {
            max = 24;
        }
        int r = Random.Range(min, max);
        return r;
    }

    int CalcEsp() {
        int min = 0;
        int n = 0;
        // With 3 or fewer mannequins, Range(0, 1) always gives 0 specials; otherwise it gives 0 to
        // 2.
        if(maniquis <= 3) {
            n = 1;
        } else {
            n = 3;
        }

        int r = Random.Range(min, n);
        return r;
    }

     public override void On_Maniqui_Hit(int id_malla) {
        // The last mannequin ends the level without updating its spoke.
        if(maniquis > 1) {
            maniquis--;
        }
        else {
            Do_LevelComplete();
            return;
        }

        Item_Malla_Radial itemMalla = malla_radial[id_malla];
        itemMalla.suma_items--;

        // A spoke angle is dropped from giros once only obstacles are left on it.
        List<float> new_list = new List<float>();
        foreach(float f in giros) {
            if(itemMalla.giro != f) {
                new_list.Add(f);
            } else {
                if(itemMalla.suma_items != itemMalla.obstaculos) new_list.Add(f);
            }
        }
        giros = new_list;
    }

}

[System.Serializable]
public class Item_Malla_Radial {
    public int id;
    public float giro = 0;
    public int suma_items = 0;
    public int obstaculos = 0;
}
