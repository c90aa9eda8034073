/*
 * Moves the player in a vertical jumping game and reacts to what it touches. Each frame, Update
 * reads GameActive and Char_Turbo on GameSystem.Instance: play applies gravity and allows tap
 * jumps, turbo floats the player on weak gravity, and any other state freezes it. Trigger contacts
 * are handled by tag: tiles bounce the player, spawners place an enemy above, fruits are flung
 * away and counted, enemies end the run, and turbo pickups launch the player. Score and fruit
 * totals live in GameSystem, the static Data fields and PlayerPrefs, and the particle fields pass
 * from the turbo branch to Game_Resume.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Player_Control : MonoBehaviour
{
    Rigidbody2D CharRB;
    float SpawnRange;

    public float CharJumpHigh = 400f;

    [SerializeField] private GameObject Particle1;
    [SerializeField] private GameObject Particle2;

    void Start()
    {
        CharRB = GetComponent<Rigidbody2D>();

        //Display Char
        GetComponent<Char_Select>().Player.enabled = true;
    }

    void Update()
    {
        //Input
        if(GameSystem.Instance.GameActive == true) {

            // These are set again every active frame, so play clears the FreezeAll that the
            // stopped branch applies.
            CharRB.gravityScale = 2f;
            CharRB.constraints = RigidbodyConstraints2D.None;
            // Taps count only below half plus a third of the screen height, using integer
            // division; at a height of 1920 that is 960 + 640 = 1600 pixels from the bottom.
            if(Input.GetMouseButtonDown(0) && Input.mousePosition.y <= Screen.height / 2 + (Screen.height/3)) {
                Char_Jump();        
            } 
        }  else if(GameSystem.Instance.Char_Turbo) {
            // Turbo leaves the constraints as they were, so the player keeps moving with weaker
            // gravity but cannot tap-jump.
            CharRB.gravityScale = 0.6f;
        } else {
            CharRB.gravityScale = 0;
            CharRB.constraints = RigidbodyConstraints2D.FreezeAll;
        }

    }

    public void Char_Jump() {
        
        Music_Singleton.Instance.s_play(4);
        // Velocity is replaced, not added to, so every jump starts at the same upward speed
        // however fast the player was falling.
        CharRB.velocity = Vector2.up * CharJumpHigh;
    }

    int RangeNum() {

        // The integer Random.Range leaves out its upper bound, giving an index from 0 to Length -
        // 1; a draw of 42 is drawn again, which only happens when the list has more than 42
        // entries.
        int r = Random.Range(0, GameSystem.Instance.Enemy_Spawn_List.Length);
        if(r == 42) {
            return RangeNum();
        } 
        return r;
    }  

    private void OnTriggerEnter2D(Collider2D trig) {
            if(trig.gameObject.CompareTag("Tile")) {
                Char_Jump();
                Debug.Log("loncat tanah");

            }  else if(trig.gameObject.CompareTag("Spawner")) {
                // Destroy takes effect at the end of the frame, so the spawner's parent and
                // position can still be read below.
                Destroy(trig.gameObject);

                GameObject LS = Instantiate(GameSystem.Instance.Enemy_Spawn_List[RangeNum()]);
                // Each background type sets how far above the spawner the enemy goes; for a
                // spawner at y = 30 with type 1, the enemy lands at (0, 45.5). Any other type
                // keeps the SpawnRange from the previous spawn.
                Data.Data_Spawner = trig.gameObject.GetComponentInParent<Destroy_BG>().type;
                //UNTUK JARAK ENEMY KE BG
                if(Data.Data_Spawner == 0) {
                    SpawnRange = 9.5f;
                }  else if(Data.Data_Spawner == 1) {
                    SpawnRange = 15.5f;
                } else if(Data.Data_Spawner == 2) {
                    SpawnRange = 21.5f;
                }

                LS.transform.position  = new Vector2(0, trig.gameObject.transform.position.y + SpawnRange);

            } else if(trig.gameObject.CompareTag("Fruits")) {

                  //efect suara
                    AudioSource _as = trig.gameObject.AddComponent<AudioSource>();
                    // The sound source goes on the fruit itself, so it plays from the fruit as it
                    // flies off.
                    _as.clip = Music_Singleton.Instance.suara[2];
                   _as.Play();

                    //physic
                    Destroy(trig.gameObject.GetComponent<CircleCollider2D>());
                    
                    // With its circle collider removed, the fruit cannot trigger this branch again
                    // while it falls.
                    Rigidbody2D rbfruit = trig.gameObject.GetComponent<Rigidbody2D>();
                    rbfruit.gravityScale = 2;

                    // Turning Vector3.right by a whole angle from 45 to 134 degrees gives an
                    // upward direction tilted left or right; 90 degrees points straight up.
                    Vector3 dir = Quaternion.AngleAxis(Random.Range(45,135), Vector3.forward) * Vector3.right ; //menentukan arah
                    rbfruit.AddForce(dir * 500); 

                    GameSystem.Instance.Score += 1;     
                    // The fruit total is saved under the same "fruit" key that the shop spends
                    // from.
                    Data.Fruits_save += 1;
                    PlayerPrefs.SetInt("fruit", Data.Fruits_save);
                    GameSystem.Instance.Set_Text();



            } else if(trig.gameObject.CompareTag("Enemy")) {
                Camera.main.GetComponent<Animation>().Play("CamShake");
                Music_Singleton.Instance.s_play(1);
                // The enemy's position is still read below because Destroy is deferred until the
                // end of the frame.
                Destroy(trig.gameObject); //Ini Biar Bomb nya ilang
                GameObject spawnbomb = Instantiate(GameSystem.Instance.Spawn_Bomb); //nmpilin bomb
                spawnbomb.transform.position = trig.gameObject.transform.position; //posisi dia

                 //physic
                    Destroy(GetComponent<CircleCollider2D>());
                    Rigidbody2D rbbomb = spawnbomb.GetComponent<Rigidbody2D>();
                    rbbomb.gravityScale = 2;
                    Vector3 dir = Quaternion.AngleAxis(Random.Range(45,135), Vector3.forward) * Vector3.right ; //menentukan arah
                    rbbomb.AddForce(dir * 500); 
                    
                    //disable char
                    GameSystem.Instance.GameActive = false;
                    // With both flags off, Update freezes the player from the next frame, and a
                    // Game_Resume still running will not restart play.
                    GameSystem.Instance.Char_Turbo = false;
                    GetComponent<Char_Select>().Player.enabled = false;

                    // The player is shown as a separate prefab that carries the selected
                    // character's sprite and is thrown like the fruit.
                    GameObject playerdeath = Instantiate(GameSystem.Instance.Spawn_Player);
                    playerdeath.transform.position =  transform.position;
                    playerdeath.GetComponentInChildren<SpriteRenderer>().sprite = GetComponent<Char_Select>().List_Player[Data.Char_Id];
                    Rigidbody2D rbplayerdeath = playerdeath.GetComponent<Rigidbody2D>();

                    rbplayerdeath.gravityScale = 2;
                    Vector3 dir2 = Quaternion.AngleAxis(Random.Range(45,135), Vector3.forward) * Vector3.right ; //menentukan arah
                    rbplayerdeath.AddForce(dir2 * 500); 


                
                Instantiate(GameSystem.Instance.Spawn_Particle, trig.gameObject.transform.position, transform.rotation); //partikel


                GameSystem.Instance.Set_Text(); // data score di taro di bawah physic bmpnya, biar gk miss
                StartCoroutine(GameSystem.Instance.Game_Over()); //ui game over
                StartCoroutine(GameSystem.Instance.Best_Score()); 

            }  else if(trig.gameObject.CompareTag("Turbo")) {
                            Music_Singleton.Instance.s_play(8);
                Destroy(trig.gameObject); //ini biar turbo nya ilang

                // Turning GameActive off and Char_Turbo on sends Update into its turbo branch,
                // which uses gravity 0.6 and ignores taps.
                GameSystem.Instance.GameActive = false; //bmp jg
                GameSystem.Instance.Char_Turbo = true;

                // A turbo still running is cut short: its sequence stops and its effects go.
                StopAllCoroutines();
                Destroy(Particle1);
                Destroy(Particle2);
                
                // The new effects are parented to the player without keeping their world position
                // and are stored in the fields, so that Game_Resume or the next turbo can remove
                // them.
                GameObject partrbo = Instantiate(GameSystem.Instance.Spawn_Particle_Player[0]);
                partrbo.transform.SetParent(gameObject.transform, false);
                Particle1 = partrbo;
                partrbo.transform.localPosition = new Vector2(0,0f);

                GameObject partrbo2 = Instantiate(GameSystem.Instance.Spawn_Particle_Player[1]);
                partrbo2.transform.SetParent(gameObject.transform, false);
                Particle2 = partrbo2;
                partrbo.transform.localPosition = new Vector2(0,0f);

                // The launch speed is chosen by the pickup's object name; any other name leaves
                // the current velocity as it is.
                if(trig.gameObject.name == "Turbo") {
                    CharRB.velocity = Vector2.up * 13.5f; 
                }  else if(trig.gameObject.name == "Turbo2") {
                    CharRB.velocity = Vector2.up * 17.5f;
                }

                //animasi kamera
                Camera.main.GetComponent<Animation>().Play("CamShake");              
                StartCoroutine(Game_Resume());                               
    
            } 
        
    } 

    /// <summary>
    /// A solid hit on a tile adds force instead of setting velocity, so the bounce builds on the
    /// motion the player already has.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col) {
        if(col.gameObject.CompareTag("Tile")) {
            Music_Singleton.Instance.s_play(4);
            CharRB.AddForce(Vector2.up * 400f);
        }    
    }

    /// <summary>
    /// The sequence runs for about 2.2 seconds: play can resume after 1 second, the first effect is
    /// removed at 1.5 seconds, and the second fades out and goes at 2.2 seconds.
    /// </summary>
    public IEnumerator Game_Resume() {
         //animasi efek dari muncul
                
                Particle1.transform.localPosition = new Vector2(0,0f);
                Particle2.transform.localPosition = new Vector2(0,0f);
                yield return new WaitForSeconds(1); // ini tungu turbo nyaa hbis 1 detik

                // A player who died or paused during the turbo stays stopped: only a turbo still on,
                // and not paused, resumes play.
                if(GameSystem.Instance.Char_Turbo && !GameSystem.Instance.GUI_Paused.active) {
                    GameSystem.Instance.GameActive = true; 
                }
                // This is cleared whether or not play resumed; if it did not, Update then freezes
                // the player.
                GameSystem.Instance.Char_Turbo = false;
                yield return new WaitForSeconds(0.5f); //ini namppilin efek p 1 sblm turbo g lg aktif
                Destroy(Particle1);
                
                
                Particle2.GetComponent<Animation>().Play("fire_end"); //ini biar jd redup turbo nya dan ilang
                yield return new WaitForSeconds(.7f); //ini temapt taro kecepatan dari animasi redupnya nya
                Destroy(Particle2);
                Particle2 = null;
                // Clearing both fields leaves no reference to the destroyed effects.
                Particle1 = null;
    }
    
} // END CODE
