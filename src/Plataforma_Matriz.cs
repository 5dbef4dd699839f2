/*
 * Spreads mannequins, special mannequins and obstacles over a square grid centred on the platform,
 * with cells 3 units apart. SetUp_Maniquis picks the grid size from the player level and fills
 * malla_ids with one id per cell. Each placement then removes a random id, so a cell is used at
 * most once. Regular and special mannequins count toward maniquis, while obstacles go into
 * lista_items_volatiles. SetUp_MonedaVida reads _resolution and the leftover ids, so
 * SetUp_Maniquis has to run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class Plataforma_Matriz : Plataforma {

    /// <summary>
    /// Number of cells per side, from 2 to 5, set by SetUp_Maniquis.
    /// </summary>
    int _resolution;
    public List<int> malla_ids = new List<int>();

    public override void SetUp_Maniquis() {

        _resolution = CalcRes();
        int malla_total = _resolution * _resolution;
        SetUp_MallaIds(_resolution);

        float distancia = 3f;
        // Offset of the first cell that centres the grid: a resolution of 3 gives -4.5 + 1.5 = -3,
        // so the cells sit at -3, 0 and 3.
        float margen_x = -(_resolution * distancia / 2) + (distancia/2);

        // When gen_vida is set, one cell is left out of the count for the life coin.
        int cant_maniquis = gen_vida ? malla_total - 1 : malla_total;
        // Int Random.Range excludes its max: a resolution of 3 with gen_vida gives a total of 9
        // and a max of 8, so 4 to 7 mannequins before the specials are subtracted.
        int r = Random.Range(Mathf.FloorToInt(malla_total/2), cant_maniquis);

        int cant_maniquis_especiales = CalcEsp();
        r = r - cant_maniquis_especiales;

        for(int i=0; i<r; i++) {

            // Removing the picked id keeps later specials, obstacles and the coin off this cell.
            int malla_id = malla_ids[Random.Range(0, malla_ids.Count)];
            malla_ids.Remove(malla_id);

            Vector2 list_2d = IdToPosList2d(malla_id, _resolution);

            Maniqui_Lib_Item item = lib_maniquis.maniquis[Random.Range(0,lib_maniquis.maniquis.Length)];
            GameObject item_go = item.prefab;
            GameObject item_clon = Instantiate(item_go,
                                                            transform.position,
                                                            transform.rotation);

            item_clon.transform.parent = parent_items;
            // The row index feeds x and the column index feeds z, each scaled by the 3-unit
            // spacing from the corner offset.
            item_clon.transform.localPosition = new Vector3(margen_x + (list_2d.x*distancia),
                                                                    0,
                                                                    margen_x + (list_2d.y*distancia));

            // Faces the centre on the ground plane; the centre cell of an odd grid sits at the
            // origin, where there is no direction, so it keeps its spawn rotation.
            if(item_clon.transform.localPosition != Vector3.zero) {
                Vector3 target_pos = Vector3.zero - item_clon.transform.localPosition;
                target_pos.y = 0;
                item_clon.transform.rotation = Quaternion.LookRotation(target_pos);
            }

            Maniqui mi_maniqui = item_clon.GetComponent<Maniqui>();
            mi_maniqui._plataforma = this;
            mi_maniqui.Run();
            maniquis++;
        }

        Crear_ManiquisEspeciales(cant_maniquis_especiales);
        Crear_Obstaculos();
    }

    /// <summary>
    /// Same placement as the regular loop, drawing prefabs from maniquis_especiales.
    /// </summary>
    void Crear_ManiquisEspeciales(int _cant) {
        float distancia = 3f;
        float margen_x = -(_resolution * distancia / 2) + (distancia/2);

        for(int i=0; i<_cant; i++) {

            int malla_id = malla_ids[Random.Range(0, malla_ids.Count)];
            malla_ids.Remove(malla_id);

            Vector2 list_2d = IdToPosList2d(malla_id, _resolution);

            Maniqui_Lib_Item item = lib_maniquis.maniquis_especiales[Random.Range(0,lib_maniquis.maniquis_especiales.Length)];
            GameObject item_go = item.prefab;
            GameObject item_clon = Instantiate(item_go,
                                                            transform.position,
                                                            transform.rotation);

            item_clon.transform.parent = parent_items;
            item_clon.transform.localPosition = new Vector3(margen_x + (list_2d.x*distancia),
                                                                    0,
                                                                    margen_x + (list_2d.y*distancia));

             if(item_clon.transform.localPosition != Vector3.zero) {
                Vector3 target_pos = Vector3.zero - item_clon.transform.localPosition;
                target_pos.y = 0;
                item_clon.transform.rotation = Quaternion.LookRotation(target_pos);
            }
            
            Maniqui mi_maniqui = item_clon.GetComponent<Maniqui>();
            mi_maniqui._plataforma = this;
            mi_maniqui.Run();
            maniquis++;
        }
    }

    void Crear_Obstaculos() {
        // Nothing is placed if every cell is already taken.
        if(malla_ids.Count == 0) return;
        float distancia = 3f;
        float margen_x = -(_resolution * distancia / 2) + (distancia/2);

        // Because Range excludes its max, at least one cell always stays free, and at least two
        // when gen_vida holds one back.
        int cant_ids_disponibles = gen_vida ? malla_ids.Count - 1 : malla_ids.Count;

        int r = Random.Range(0, cant_ids_disponibles);

        for(int i=0; i<r; i++) {

            int malla_id = malla_ids[Random.Range(0, malla_ids.Count)];
            malla_ids.Remove(malla_id);

            Vector2 list_2d = IdToPosList2d(malla_id, _resolution);

            Maniqui_Lib_Item item = lib_maniquis.obstaculos[Random.Range(0,lib_maniquis.obstaculos.Length)];
            GameObject item_go = item.prefab;
            GameObject item_clon = Instantiate(item_go, transform.position, transform.rotation);
            item_clon.transform.parent = parent_items;
            item_clon.transform.localPosition = new Vector3(margen_x + (list_2d.x*distancia),
                                                                    0,
                                                                    margen_x + (list_2d.y*distancia));

            // Obstacles are tracked here and do not change maniquis.
            lista_items_volatiles.Add(item_clon.transform);
        }
    }

    void SetUp_MallaIds(int res) {
        int fill = 0;
        // Appends ids 0 to res*res-1 in order.
        for(int x=0; x<res; x++) {
            for(int y=0; y<res; y++) {
                malla_ids.Add(fill);
                fill++;
            }
        }
    }

    /// <summary>
    /// Converts an id to (row, column): id 5 with n = 3 gives row 1 and column 2, returned as (1,
    /// 2).
    /// </summary>
    Vector2 IdToPosList2d(int id, int n) {
        int _y = Mathf.FloorToInt(id/n);
        int _x = id % n;
        return new Vector2(_y,_x);
    }

    int CalcRes() {
        int min = 2;
        // Level 7 gives 2 + 1 + 1 = 4, so Range(2, 5) yields 2 to 4; both bounds are capped at 5.
        int n = 2 + Mathf.FloorToInt(Jugar_Root.jugador_nivel/5) + 1;
        if(n > 5) n = 5; 
        int r = Random.Range(min, n+1);
        if(r > 5) r = 5; 
        return r;
    }

    int CalcEsp() {
        int min = 0;
        int n = 3;
        // A 2x2 grid uses Range(0, 1), which always gives 0 specials; larger grids give 0 to 2.
        if(_resolution == 2) {
            n = 1;
        }
        int r = Random.Range(min, n);
        return r;
    }

    public override void SetUp_MonedaVida() {

           float distancia = 3f;
            float margen_x = -(_resolution * distancia / 2) + (distancia/2);

            int malla_id = malla_ids[Random.Range(0, malla_ids.Count)];
            malla_ids.Remove(malla_id);

            Vector2 list_2d = IdToPosList2d(malla_id, _resolution);

            GameObject item_go = lib_maniquis.moneda_vida;

            GameObject moneda_go = Instantiate(item_go,
                                                            transform.position,
                                                            transform.rotation);

            // Uses the same cell formula as the mannequins, raised to 1.75, and is parented to the
            // platform rather than parent_items.
            Vector3 t_pos = new Vector3(  margen_x + (list_2d.x*distancia),
                                            1.75f,
                                        margen_x + (list_2d.y*distancia));

            moneda_go.transform.parent = transform;
            moneda_go.transform.localPosition = t_pos;
    }

}
