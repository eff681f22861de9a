/*
 * Controls a computer-driven 2D fighter that targets whatever carries the "ene" tag. Each frame,
 * Update looks that object up again and advances warm-up and cooldown timers. It then sends state
 * to the Animator and runs Movve's random choice of run, stop, jump or one of three skills. It
 * also flips toward the target after half a second and attacks while the stat-to-attt linecast
 * finds the mas layers. Hits tagged "danh1", "cau1" and similar arrive through the trigger
 * callbacks and set light or heavy stun timers, which Update counts down while draining Mau and
 * calling HealthPla.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;


    public class RobiinPla : MonoBehaviour
    {
        private Rigidbody2D mybody;
        private Animator myanim;

        /// <summary>
        /// Re-found by the "ene" tag at the start of every Update, so a replaced or removed target
        /// is picked up. When none exists, the facing checks are skipped.
        /// </summary>
        public GameObject plaa;

        /// <summary>
        /// Update sets speed and jumpHigh to 10 and 12, or to 0 and 0 during skill 3, so these
        /// inspector values are replaced on the first frame.
        /// </summary>
        public float speed;
        public float jumpHigh;
        private bool R;
        private bool L;

        /// <summary>
        /// Computed after Movve in Update, so movement and skill checks use the previous frame's
        /// ground test.
        /// </summary>
        public bool ground;
        /// <summary>
        /// Cleared on every frame ground is true and set by Jumpp. While it is set, no airborne
        /// jump applies.
        /// </summary>
        public bool doubleJump;
        public Transform ce;
        public LayerMask las;


        public bool att;
        public float attTimer;
        public float MaxAttTimer;

        public Transform k1;
        public Transform k11;
        public Transform k111;

        public bool sk1;
        public bool sk2;
        public bool sk3;

        public float demSkil1;
        public float demSkil2;
        /// <summary>
        /// Time sk3 has been active. Past 1.5 s it resets and clears sk3, and it is zeroed on every
        /// frame sk3 is off.
        /// </summary>
        public float demSkil3;

        public GameObject skil1;
        public GameObject skil2;

        public float t1;
        public float t2;
        public float t3;

        public float max1;
        public float max2;
        public float max3;

        public bool hurt;
        public bool hurt1;
        public bool hurt2;

        public float hu1;
        public float hu2;

        private float ht1;
        private float ht2;

        public bool die;
        public bool chet;

        public float Mau;
        public float mauMax;

        public float demm;

        public Transform stat;
        public Transform attt;

        public bool sightAtt;
        public LayerMask mas;
        // Use this for initialization
        void Start()
        {
            demm = 0;
            plaa = GameObject.FindGameObjectWithTag("ene");
            Mau = mauMax;

            t1 = 0;
            t2 = 0;
            t3 = 0;

            mybody = GetComponent<Rigidbody2D>();
            myanim = GetComponent<Animator>();
        }

        // Update is called once per frame
        void Update()
        {

            plaa = GameObject.FindGameObjectWithTag("ene");

            if (demm < 3)
            {
                demm = demm + Time.deltaTime;
            }


            t1 = t1 + Time.deltaTime;
            t2 = t2 + Time.deltaTime;
            t3 = t3 + Time.deltaTime;



            Aniim();

            // HealthPla.Mau is accessed through the type name, so it is static. Once set, chet is
            // never cleared in this class.
            if (HealthPla.Mau <= 0)
            {
                chet = true;

            }

            if (!hurt && demm > 3 && !chet && !die && !sk3)
            {

                Movve();

            }



            ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

            // The coroutine started each frame applies its flip 0.5 s later, so facing follows the
            // target's side with half a second of lag. A missing target starts no coroutine.
            if (plaa != null && this.transform.position.x > plaa.transform.position.x)
            {
                StartCoroutine(XOOay1());



            }
            else if (plaa != null)
            {
                StartCoroutine(XOOay2());
            }


            if (ground)
            {

                doubleJump = false;

            }

            if (!hurt && !sk1 && !sk2 && !sk3)
            {
                Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);

                sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);

            }


            if (sightAtt && !hurt && !chet)
            {

                Attackk();
            }
            else
            {
                att = false;
            }

            // During skill 3, the Attackk lunge becomes 0, and knockback built from speed or
            // jumpHigh gives no motion for 1.5 s.
            if (sk3)
            {
                speed = 0;
                jumpHigh = 0;

                demSkil3 = demSkil3 + Time.deltaTime;

                if (demSkil3 > 1.5f)
                {
                    demSkil3 = 0;
                    sk3 = false;
                }
            }
            else
            {
                speed = 10;
                jumpHigh = 12;
                demSkil3 = 0;
            }

            // Light stun: with hu1 at 2 and 60 fps, Mau drops by 2 over about 120 TruMau calls.
            // ht1 is reset at the end so the next light hit times from zero.
            if (hurt1)
            {
                Mau = Mau - Time.deltaTime;
                HealthPla.TruMau();
                ht1 = ht1 + Time.deltaTime;

                if (ht1 > hu1)
                {
                    if (!hurt2)
                    {
                        myanim.SetBool("stone", false);
                        die = false;
                        hurt = false;
                    }
                    ht1 = 0;
                    hurt1 = false;
                }


            }
            // Heavy stun drains Mau at 2 per second, or 3 per second when a light stun runs
            // alongside.
            if (hurt2)
            {
                Mau = Mau - (2 * Time.deltaTime);
                HealthPla.TruNhiuMau();
                ht2 = ht2 + Time.deltaTime;

                if (ht2 > hu2)
                {
                    // The heavy timer's end releases hurt, die and stone, even if the light one is
                    // still counting; the light timer leaves them to a heavy stun that is still
                    // running.
                    myanim.SetBool("stone", false);
                    die = false;
                    ht2 = 0;
                    hurt = false;
                    hurt2 = false;
                }
            }

        }

        IEnumerator XOOay1()
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3, 3, 1);

        }

        /// <summary>
        /// After 0.5 s, sets the x scale to 3. The positive sign makes Movve and Attackk push
        /// toward positive x.
        /// </summary>
        IEnumerator XOOay2()
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(3, 3, 1);

        }

        private void Aniim()
        {
            myanim.SetBool("ground", ground);
            myanim.SetBool("att", att);
            myanim.SetBool("skil3", sk3);
            myanim.SetBool("hurt", hurt);
            myanim.SetBool("die", die);
            myanim.SetBool("chet", chet);
            myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
        }

        private void Movve()
        {
            // Range with ints excludes 150, so a is 1..149. On a given frame there is a 10-in-149
            // chance to run, a 4-in-149 chance to halt on the ground, and a 1-in-149 chance each
            // for a jump or one of the skill rolls.
            int a = UnityEngine.Random.Range(1, 150);
            //Chạy


            if (!hurt)
            {
                if (a >= 1 && a <= 10)
                {
                    // Direction comes from the sign of localScale.x, set by XOOay1 and XOOay2;
                    // vertical velocity is kept.
                    if (this.transform.localScale.x > 0)
                    {
                        mybody.velocity = new Vector2(speed, mybody.velocity.y);

                    }
                    else
                    {
                        mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                    }


                }

                if (a > 10 && a < 15)
                {
                    if (ground)
                    {
                        mybody.velocity = new Vector2(0, mybody.velocity.y);
                    }

                }

                //Nháy

                if (a == 80)
                {
                    Jumpp();
                }
                //Ki vo ke dich

                if (a == 20 && t1 >= max1)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);

                    Skill1();
                }

                if (a == 30 && t2 >= max2)
                {


                    Skill2();
                }

                // Horizontal velocity is zeroed even if Skill3 then refuses because the fighter is
                // not grounded, and t3 is not reset in that case.
                if (a == 40 && t3 >= max3)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);

                    Skill3();
                }

            }



        }
        /// <summary>
        /// From the ground, both ifs apply the same jumpHigh and leave doubleJump true. In the air,
        /// a jump happens only while doubleJump is still false.
        /// </summary>
        public void Jumpp()
        {
            if (ground)
            {

                mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            }


            if (!doubleJump)
            {
                mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
                doubleJump = true;

            }
        }

        /// <summary>
        /// Moves at speed / 4 toward the facing side (2.5 with speed 10) on every frame that
        /// Update's attack check holds.
        /// </summary>
        public void Attackk()
        {
            att = true;
            if (this.transform.localScale.x > 0)
            {
                mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
            }
        }

        /// <summary>
        /// Needs ground, no hurt, and no sk2 or sk3. If any check fails, nothing happens and t1
        /// keeps counting.
        /// </summary>
        public void Skill1()
        {
        if (ground && !hurt && !sk3 && !sk2)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t1 = 0;
            myanim.SetTrigger("skil1");

            StartCoroutine(SKK1());
        }
    }

        /// <summary>
        /// Three skil1 copies appear 0.3, 0.6 and 0.9 s after the cast, at the then-current x of
        /// k1, k11 and k111, with y and z taken from the prefab.
        /// </summary>
        private IEnumerator SKK1()
        {
            yield return new WaitForSeconds(0.3f);
            Instantiate(skil1, new Vector3(k1.transform.position.x, skil1.transform.position.y, skil1.transform.position.z), Quaternion.identity);
            yield return new WaitForSeconds(0.3f);
            Instantiate(skil1, new Vector3(k11.transform.position.x, skil1.transform.position.y, skil1.transform.position.z), Quaternion.identity);
            yield return new WaitForSeconds(0.3f);
            Instantiate(skil1, new Vector3(k111.transform.position.x, skil1.transform.position.y, skil1.transform.position.z), Quaternion.identity);
        }

        public void Skill2()
        {
        if (ground && !hurt && !sk3 && !sk1)
        {
            t2 = 0;
            ce.gameObject.GetComponent<AudioSource>().Play();
            myanim.SetTrigger("skil2");

                StartCoroutine(SKK2());
            }
        }

        private IEnumerator SKK2()
        {
            yield return new WaitForSeconds(0.3f);
            Instantiate(skil2, new Vector3(k1.transform.position.x, skil2.transform.position.y, skil2.transform.position.z), Quaternion.identity);
        }

        public void Skill3()
        {
        if (ground && !hurt && !sk1 && !sk2)
        {
            t3 = 0;
            ce.gameObject.GetComponent<AudioSource>().Play();

            sk3 = true;




        }
    }


        void OnTriggerEnter2D(Collider2D col)
        {
            if (col.tag == "danh1")
            {
                GetComponent<AudioSource>().Play();
                hurt = true;
                hurt1 = true;

                // Range(1, 9) returns 1..8, so a knockdown has a 1-in-8 chance. The fighter is
                // then thrown at (speed, jumpHigh) away from the hitter, for example (-10, 12)
                // when the hitter is to the right. Otherwise it slides at speed/2 with vertical
                // velocity set to 0.
                int a = UnityEngine.Random.Range(1, 9);


                if (a == 1)
                {
                    die = true;
                    if (this.transform.position.x > col.transform.position.x)
                    {
                        mybody.velocity = new Vector2(speed, jumpHigh);
                    }
                    else
                    {
                        mybody.velocity = new Vector2(-speed, jumpHigh);
                    }
                }
                else
                {
                    if (this.transform.position.x > col.transform.position.x)
                    {
                        mybody.velocity = new Vector2(speed / 2, 0);
                    }
                    else
                    {
                        mybody.velocity = new Vector2(-speed / 2, 0);
                    }
                }


            }

            // Same roll and knockback as "danh1", but it starts the heavy stun and plays no sound.
            if (col.tag == "cau1")
            {
                hurt = true;
                hurt2 = true;

                int a = UnityEngine.Random.Range(1, 9);


                if (a == 1)
                {
                    die = true;
                    if (this.transform.position.x > col.transform.position.x)
                    {
                        mybody.velocity = new Vector2(speed, jumpHigh);
                    }
                    else
                    {
                        mybody.velocity = new Vector2(-speed, jumpHigh);
                    }
                }
                else
                {
                    if (this.transform.position.x > col.transform.position.x)
                    {
                        mybody.velocity = new Vector2(speed / 2, 0);
                    }
                    else
                    {
                        mybody.velocity = new Vector2(-speed / 2, 0);
                    }
                }
            }





            if (col.tag == "box1")
            {

                hurt = true;
                hurt2 = true;
                die = true;

            }

            if (col.tag == "bay1")
            {
                hurt = true;
                hurt1 = true;
                die = true;
                if (this.transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10, jumpHigh);
                }
            }

            // Like "bay1" but heavy. Both use a literal 10 sideways, so the throw still moves the
            // fighter horizontally when skill 3 has zeroed speed, though jumpHigh is then 0.
            if (col.tag == "kik1")
            {
                hurt = true;
                hurt2 = true;
                die = true;
                if (this.transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10, jumpHigh);
                }
            }






            // The null check short-circuits before sortingLayerName. Any collider on the "stone"
            // sorting layer sets the flag, which is cleared only when a stun timer ends.
            if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
            {
                myanim.SetBool("stone", true);
            }


        }

        /// <summary>
        /// Runs every physics step while overlapping, so flags cleared by Update are set again at
        /// once, and a stun cannot end for good until the overlap does.
        /// </summary>
        void OnTriggerStay2D(Collider2D col)
        {
            if (col.tag == "box1")
            {

                hurt = true;
                hurt2 = true;
                die = true;

            }

            if (col.tag == "giu1")
            {

                hurt = true;
                hurt2 = true;

            }

            if (col.tag == "len1")
            {
                hurt = true;
                hurt1 = true;
                die = true;
                // Overrides velocity to (0, 3) on each step inside, lifting slowly and cancelling
                // any knockback.
                mybody.velocity = new Vector2(0, 3);
            }


            if (col.tag == "cau1")
            {

                hurt = true;
                hurt2 = true;

                // Rolled again on each physics step. At 50 steps per second, a one-second overlap
                // escapes knockdown with probability (7/8)^50, near 0.001.
                int a = UnityEngine.Random.Range(1, 9);


                if (a == 1)
                {
                    die = true;
                    if (this.transform.position.x > col.transform.position.x)
                    {
                        mybody.velocity = new Vector2(speed, jumpHigh);
                    }
                    else
                    {
                        mybody.velocity = new Vector2(-speed, jumpHigh);
                    }
                }
                else
                {
                    if (this.transform.position.x > col.transform.position.x)
                    {
                        mybody.velocity = new Vector2(speed / 2, 0);
                    }
                    else
                    {
                        mybody.velocity = new Vector2(-speed / 2, 0);
                    }
                }
            }
        }

    }
