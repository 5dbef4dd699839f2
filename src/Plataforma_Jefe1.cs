/*
 * Fills a boss platform with mannequins on fixed spawn points and adds two life coins.
 * SetUp_Maniquis copies the children of parent_items into pivos and uses up one point per
 * mannequin, regular ones first and then specials on the points that remain, so no two mannequins
 * share a point. Each mannequin gets this platform as its owner and raises the inherited maniquis
 * counter. Coins use their own points under parent_pos_vidas.
 */
using System.Collections.Generic;
using UnityEngine;

public class Plataforma_Jefe1 : Plataforma {

    public Transform parent_pos_vidas;
    
    List<Transform> pivos = new List<Transform>();
    
    public override void SetUp_Maniquis() {
        pivos = ChildsToList(parent_items);
        
        // Random.Range with int arguments excludes its max, so there are 1 or 2 specials and 9 or
        // 8 regulars, and the spawned total is always 10.
        int cant_maniquis_especiales = Random.Range(1,3);
        int total = 10 - cant_maniquis_especiales;

        for(int i=0; i<total; i++) {

            // Needs at least 10 children under parent_items, because every pick is removed at the
            // end of the loop.
            Transform pivo = pivos[Random.Range(0, pivos.Count)];     
            Maniqui_Lib_Item item = lib_maniquis.maniquis[Random.Range(0,lib_maniquis.maniquis.Length)];   

            GameObject item_go = item.prefab;

            GameObject mi_maniqui_go = Instantiate(item_go,
                                                            transform.position,
                                                            transform.rotation);

            // The parent is set before localPosition, so the pivot's local coordinates place the
            // mannequin in parent_items space.
            mi_maniqui_go.transform.parent = parent_items;

            mi_maniqui_go.transform.localPosition = pivo.localPosition;

            // Turns the mannequin to face the platform centre on the horizontal plane; this is
            // skipped at the centre, where the direction would be zero.
            if(mi_maniqui_go.transform.localPosition != Vector3.zero) {
                Vector3 target_pos = Vector3.zero - mi_maniqui_go.transform.localPosition;
                target_pos.y = 0;
                mi_maniqui_go.transform.rotation = Quaternion.LookRotation(target_pos);
            }

            Maniqui mi_maniqui = mi_maniqui_go.GetComponent<Maniqui>();
            mi_maniqui._plataforma = this;
            mi_maniqui.Run();
            maniquis++;

            pivos.Remove(pivo);

        }

        Crear_ManiquisEspeciales(cant_maniquis_especiales);

    }

    /// <summary>
    /// Uses the same placement as the regular loop, but takes prefabs from maniquis_especiales and
    /// points still left in pivos.
    /// </summary>
    void Crear_ManiquisEspeciales(int _cant) {
        for(int i=0; i<_cant; i++) {

                Transform pivo = pivos[Random.Range(0, pivos.Count)];     
                Maniqui_Lib_Item item = lib_maniquis.maniquis_especiales[Random.Range(0,lib_maniquis.maniquis_especiales.Length)];   

                GameObject item_go = item.prefab;

                GameObject mi_maniqui_go = Instantiate(item_go,
                                                                transform.position,
                                                                transform.rotation);

                mi_maniqui_go.transform.parent = parent_items;

                mi_maniqui_go.transform.localPosition = pivo.localPosition;

                 if(mi_maniqui_go.transform.localPosition != Vector3.zero) {
                    Vector3 target_pos = Vector3.zero - mi_maniqui_go.transform.localPosition;
                    target_pos.y = 0;
                    mi_maniqui_go.transform.rotation = Quaternion.LookRotation(target_pos);
                }

                Maniqui mi_maniqui = mi_maniqui_go.GetComponent<Maniqui>();
                mi_maniqui._plataforma = this;
                mi_maniqui.Run();
                maniquis++;

                pivos.Remove(pivo);

            }
    }

    public override void SetUp_MonedaVida() {

           // Builds a fresh list on every call, and each pick is removed, so the two coins need
           // two different points.
           List<Transform> _pivos_vidas = ChildsToList(parent_pos_vidas);

            for(int i=0; i<2; i++) {
                
                Transform _pivo = _pivos_vidas[Random.Range(0, _pivos_vidas.Count)];     
              
                GameObject item_go = lib_maniquis.moneda_vida;

                GameObject moneda_go = Instantiate(item_go,
                                                                transform.position,
                                                                transform.rotation);

                // Keeps the point's x and z but lifts the coin to a height of 1.75.
                Vector3 t_pos =  new Vector3(_pivo.localPosition.x, 1.75f, _pivo.localPosition.z);

                // The coin is parented to the platform itself, not to parent_items, and does not
                // count toward maniquis.
                moneda_go.transform.parent = transform;
                moneda_go.transform.localPosition = t_pos;
                _pivos_vidas.Remove(_pivo);
            }
    }

    /// <summary>
    /// A snapshot of the direct children, so removing entries from it leaves the hierarchy
    /// unchanged.
    /// </summary>
    List<Transform> ChildsToList(Transform _parent) {
        List<Transform> _lista = new List<Transform>();
        foreach(Transform child in _parent) {
            _lista.Add(child);
        }
        return _lista;
    }

}
