/*
 * Casts three timed attacks (jump spell, sword spell and combo) and holds the static magic flag
 * true while one is in progress. Each entry method sets magic, optionally fires an Animator
 * trigger, and after a delay spawns a prefab at the player's position. A later Invoke of
 * resetMagic clears the flag.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    // speel
    public GameObject SpellPrefab;
    GameObject InstentSpell;
    /// <summary>
    /// Being static, one flag is shared by every PlayerManager and by any other class that reads
    /// it; Start clears it when a scene loads.
    /// </summary>
    public static bool magic = false;
    public Animator animation;
    public GameObject SwordPrefab;
    GameObject InstentSwordSpell;
    public GameObject comboPrefab;
    GameObject InstentCombo;
    // Start is called before the first frame update
    void Start()
    {
        magic=false;
        animation = gameObject.GetComponent<Animator>();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    public void JumpSpell()
    {
        magic = true;
        // The flag stays set for about 5s in total: 2s before the spawn plus 3s after.
        Invoke("JumpSpellInvoke", 2f);
    }
    public void JumpSpellInvoke()
    {
        InstentSpell = Instantiate(SpellPrefab,transform.position,Quaternion.identity);
        Invoke("resetMagic",3f);
    }
    public void SwordSpell()
    {
        magic = true;
        animation.SetTrigger("SwordMagic");
        // Sword totals 6.5s (1.5s plus 5s) and combo 5.1s (0.1s plus 5s) before magic clears.
        Invoke("SwordSpellInvoke",1.5f);
    }
    public void SwordSpellInvoke()
    {
        // Each cast overwrites the stored reference, so only the most recent instance is held.
        InstentSwordSpell = Instantiate(SwordPrefab,transform.position,Quaternion.identity);
        Invoke("resetMagic",5f);
    }
    public void resetMagic()
    {
        magic=false;
    }
    public void comboAttack()
    {
        magic = true;
        animation.SetTrigger("Combo");
        Invoke("comboInvoke",0.1f);
    }
    public void comboInvoke()
    {
        InstentCombo = Instantiate(comboPrefab,transform.position,Quaternion.identity);
        Invoke("resetMagic",5f);
    }
}
