/*
 * Runs one level's platform. Iniciar picks a random material, seeds the rotation angles and
 * optionally places a life coin. Each hit dummy lowers the maniquis counter until the last one
 * completes the level. Rotar turns to a random unused multiple of 30 degrees and chains itself
 * from its completion callback while the state is JUGANDO. Completion stops tweens, notifies the
 * parent and flies every piece and volatile item away, destroying the object once all have
 * finished.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class Plataforma : MonoBehaviour
{
    public Parent_Plataformas _parent_plataformas;
    public Lib_Maniquis lib_maniquis;
    public Transform parent_items;
    public GameObject plataforma_completa;
    public GameObject plataforma_pedasos;
    public Transform[] pedasos;
    private int suma_pedasos = 0;

    public List<Transform> lista_items_volatiles;

    public bool rotando = false;
    public bool gen_vida = false;

    /// <summary>
    /// Dummies still to hit; a hit that arrives while it is 1 or less completes the level instead
    /// of decrementing.
    /// </summary>
    public int maniquis;

    public float last_angulo = 0;
    public int dir_giro;

    /// <summary>
    /// Pool of target angles in degrees; Rotar removes each one it uses, so all 12 are visited
    /// before the pool is refilled.
    /// </summary>
    public List<float> giros = new List<float>();

    public Renderer _renderer;
    public Material[] materiales;

    public void Iniciar(bool _gen_vida)
    {
        gen_vida = _gen_vida;

        SetUp_Material();

        SetUp_Maniquis();

        if(gen_vida)
        {
            SetUp_MonedaVida();
        }

        if (plataforma_pedasos)
        {
            plataforma_pedasos.SetActive(false);
        }
    }
    public virtual void SetUp_Maniquis()
    {
        for (int i = 0; i < 12; i++)
        {
            giros.Add(30 * i);
        }
    }
    
    public virtual void SetUp_MonedaVida()
    {
        GameObject _moneda_vida = Instantiate(lib_maniquis.moneda_vida, transform.position, transform.rotation);

        Vector3 _p = new Vector3(
            Random.Range(-2f, 2f),
            1.75f,
            Random.Range(-2f, 2f)
        );
        _moneda_vida.transform.parent = transform;
        _moneda_vida.transform.localPosition = _p;
    }


    public void SetUp_Material()
    {
        // Skips both the main renderer and the pieces when there is no renderer or no material to
        // choose.
        if (_renderer == null || materiales.Length == 0) return;
        Material _m = materiales[UnityEngine.Random.Range(0, materiales.Length)];
        _renderer.material = _m;
        foreach(Transform _t in plataforma_pedasos.transform)
        {
            if(_t.GetComponent<Renderer>())
            {
                _t.GetComponent<Renderer>().material = _m;
            }
        }
    }

    public virtual void On_Maniqui_Hit(int id_malla)
    {
        // For example, with maniquis at 3 the first two hits lower it to 1 and the third completes
        // the level.
        if(maniquis > 1)
        {
            maniquis--;
        } else
        {
            Do_LevelComplete();
        }
    }

    public virtual void Do_LevelComplete()
    {
        // Kills the rotation first, so the platform stops turning and the killed tween's callback
        // can't chain another rotation.
        transform.DOKill();

        _parent_plataformas.On_Level_Complete();
        
        plataforma_completa.SetActive(false);
        plataforma_pedasos.SetActive(true);
        foreach (Transform _t in pedasos)
        {
            Sequence _s = DOTween.Sequence();
            _s.Insert(0,
                _t.DOMove(_t.position + new Vector3(0f, 10f, 0f), .5f)
            ).Insert(0,
                _t.DOScale(Vector3.zero, .5f)
            ).Insert(0,
                _t.DOLocalRotate(new Vector3(Random.Range(-180f, 180f), Random.Range(-180f, 180f), Random.Range(-180f, 180f)), .5f, RotateMode.Fast)
            ).PrependInterval(Random.Range(0.0f, 0.2f)).OnComplete(OnComplete_anim_salir);
        }

        Do_ItemsVolatiles();
    }
    private void Do_ItemsVolatiles()
    {
        if (lista_items_volatiles.Count == 0) return;
        foreach (Transform _t in lista_items_volatiles)
        {
            Sequence _s = DOTween.Sequence();
            _s.Insert(0,
                _t.DOMove(_t.position + new Vector3(0f, 10f, 0f), .5f)
            ).Insert(0,
                _t.DOScale(Vector3.zero, .5f)
            ).Insert(0,
                _t.DOLocalRotate(new Vector3(0, Random.Range(-180f, 180f), 0), .5f)
            ).PrependInterval(Random.Range(0.0f, 0.2f)).OnComplete(OnComplete_anim_salir);
        }
    }

    private void OnComplete_anim_salir()
    {
        suma_pedasos++;
        // Destroys the platform only after every piece and volatile item has reported; 8 pieces
        // and 2 items need 10 callbacks.
        if (suma_pedasos >= pedasos.Length + lista_items_volatiles.Count)
        {
            Destroy(gameObject);
        }
    }

    public virtual void Rotar()
    {
        if (rotando) return;

        rotando = true;

        if (giros.Count == 0)
        {
            for (int i = 0; i < 12; i++)
            {
                giros.Add(30 * i);
            }
        }
        float _target = giros[Random.Range(0, giros.Count)];
        // The target is stored as 360 minus the chosen angle, so picking 90 turns the platform to
        // 270.
        float _real = 360 - _target;

        giros.Remove(_target);

        // Distance in 30-degree steps, folded to the shorter way round. From 0 to 270 is 9 steps,
        // which becomes 3.
        float _distancia_angulo = (_real - last_angulo) / 30f;
        if (_distancia_angulo < 0) _distancia_angulo = -_distancia_angulo;
        if (_distancia_angulo > 6) _distancia_angulo = (360 - (_distancia_angulo * 30)) / 30;

        // For example, velocidad_giro 11 over 3 steps gives 2.75 seconds.
        float _target_time = (_parent_plataformas.velocidad_giro / 12f) * _distancia_angulo;
        if (_target_time < 0) _target_time = -_target_time;

        int _nueva_dir_giro = 1;
        // Direction compares the current Euler y with the target. The rotate sound plays only when
        // it differs from the previous turn's direction.
        if (transform.localEulerAngles.y > _real)
        {
            _nueva_dir_giro = -1;
        }
        if (_nueva_dir_giro != dir_giro)
        {
            Jugar_Root.Do_Sonido(_parent_plataformas._root._clips.plataforma_rotar, .5f);
        }
        transform.DOLocalRotate(new Vector3(0, _real, 0), _target_time, RotateMode.Fast).SetEase(Ease.Linear).OnComplete(Rotar_OnComplete);
        dir_giro = _nueva_dir_giro;
        last_angulo = _real;
    }
    public void Rotar_OnComplete()
    {
            // The flag is cleared before the state check, so a later Rotar call can start again
            // once play resumes.
            rotando = false;
            if (Jugar_Root.estado != Jugar_Estado.JUGANDO) return;
            Rotar();
    }
    public virtual void Do_Level_Perdido()
    {
    }
    
    /// <summary>
    /// Removes children one at a time with DestroyImmediate, because Destroy is deferred and
    /// childCount would never drop inside this loop.
    /// </summary>
    private void BorrarChilds(Transform parent)
    {
        while (parent.childCount > 0)
        {
            Transform _t = parent.GetChild(0);
            DestroyImmediate(_t.gameObject);
        }
    }
}
