/*
 * Drives a computer-controlled 2D fighter through Unity physics and an Animator. Each frame,
 * Update advances warm-up and cooldown timers, copies state flags to the Animator, lets Movve pick
 * a random action, turns toward the object tagged "pla" after a half-second delay, and attacks
 * while a linecast from stat to attt hits the mas layers. Trigger callbacks turn hits into a light
 * (hurt1) or heavy (hurt2) stun, sometimes with a knockdown (die). Update then drains Mau and
 * calls HealthEne each frame until that stun's timer ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;


    public class RobiinEn : MonoBehaviour
    {
        private Rigidbody2D mybody;
        private Animator myanim;

        public GameObject plaa;

        /// <summary>
        /// Update overwrites both every frame: 10 and 12 normally, and 0 while sk3 is set. Values
        /// set in the inspector therefore do not last.
        /// </summary>
        public float speed;
        public float jumpHigh;
        private bool R;
        private bool L;

        /// <summary>
        /// Sampled at ce with a 0.1 radius against las after Movve has run, so Movve, Jumpp and the
        /// skills see the previous frame's value.
        /// </summary>
        public bool ground;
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
        public float demSkil3;

        public GameObject skil1;
        public GameObject skil2;

        /// <summary>
        /// Seconds since each skill last fired. They grow every frame and reset only when a Skill
        /// method passes its checks, so max1, max2 and max3 act as cooldowns.
        /// </summary>
        public float t1;
        public float t2;
        public float t3;

        public float max1;
        public float max2;
        public float max3;

        /// <summary>
        /// hurt gates movement and attacks. hurt1 and hurt2 each run their own timer (ht1 against
        /// hu1, ht2 against hu2), and the two may overlap.
        /// </summary>
        public bool hurt;
        public bool hurt1;
        public bool hurt2;

        public float hu1;
        public float hu2;

        private float ht1;
        private float ht2;

        public bool die;
        public bool chet;

        /// <summary>
        /// Drained by 1 per second under hurt1, 2 per second under hurt2, and 3 with both. The chet
        /// check reads HealthEne.Mau instead of this field.
        /// </summary>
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
            plaa = GameObject.FindGameObjectWithTag("pla");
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

            if (demm < 3)
            {
                demm = demm + Time.deltaTime;
            }


            t1 = t1 + Time.deltaTime;
            t2 = t2 + Time.deltaTime;
            t3 = t3 + Time.deltaTime;



            // Aniim runs before this frame's updates, so the Animator receives the flags as they
            // stood at the end of the previous frame.
            Aniim();

            // HealthEne.Mau is read through the type name, so it is a static member. This class
            // never sets chet back to false.
            if (HealthEne.Mau <= 0)
            {
                chet = true;

            }

            if (!hurt && demm > 3 && !chet && !die && !sk3)
            {

                Movve();

            }



            ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

            // A new coroutine starts every frame and applies its flip 0.5 s later, so facing
            // trails the opponent's side by half a second. Equal x positions choose XOOay2.
            if (this.transform.position.x > plaa.transform.position.x)
            {
                StartCoroutine(XOOay1());



            }
            else
            {
                StartCoroutine(XOOay2());
            }


            if (ground)
            {

                doubleJump = false;

            }

            // While hurt or casting, sightAtt keeps its last value, so an attack already under way
            // carries on through a cast, but not while hurt, knocked down (die) or out of health
            // (chet).
            if (!hurt && !sk1 && !sk2 && !sk3)
            {
                Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);

                // The RaycastHit2D result converts to true when any collider on the mas layers
                // lies on the segment from stat to attt.
                sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);

            }


            if (sightAtt && !chet && !die && !hurt)
            {

                Attackk();
            }
            else
            {
                att = false;
            }

            // Skill 3 is a 1.5 s hold. With speed and jumpHigh at 0, the Attackk lunge and
            // speed-based knockback give no motion; leaving the skill restores 10 and 12.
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

            // Light stun: with hu1 at 1 and 60 fps, HealthEne.TruMau is called about 60 times and
            // Mau falls by 1 before the timer ends.
            if (hurt1)
            {
                Mau = Mau - Time.deltaTime;
                HealthEne.TruMau();
                ht1 = ht1 + Time.deltaTime;

                // Ending the light timer clears hurt, die and the stone pose only if no heavy timer
                // is still draining; the heavy timer's end clears them even while the light one
                // runs.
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
            // Heavy stun: Mau falls twice as fast and HealthEne.TruNhiuMau is called instead, each
            // frame until ht2 exceeds hu2.
            if (hurt2)
            {
                Mau = Mau - (2 * Time.deltaTime);
                HealthEne.TruNhiuMau();
                ht2 = ht2 + Time.deltaTime;

                if (ht2 > hu2)
                {
                    myanim.SetBool("stone", false);
                    die = false;
                    ht2 = 0;
                    hurt = false;
                    hurt2 = false;
                }
            }

        }

        /// <summary>
        /// After 0.5 s, sets the x scale to -3. Movve and Attackk read that negative sign as facing
        /// toward negative x.
        /// </summary>
        IEnumerator XOOay1()
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3, 3, 1);

        }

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
            // The int overload of Range excludes the maximum, so a is 1..149. Values 1-10 run (10
            // in 149), 11-14 halt on the ground, and 20, 30, 40 and 80 each come up once in 149.
            int a = UnityEngine.Random.Range(1, 150);
            //Chạy


            if (!hurt)
            {
                if ( a >= 1 && a <= 10)
                {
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

                if (a == 40 && t3 >= max3)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);

                    Skill3();
                }

            }



        }
        /// <summary>
        /// On the ground, both branches set the same velocity and doubleJump ends true. In the air,
        /// only the !doubleJump branch can act, until ground clears the flag.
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
        /// Lunges toward the facing side at a quarter of speed (2.5 normally, 0 during skill 3) on
        /// each frame the sight holds.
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
        /// Fires only when grounded, not hurt and with no other skill active. Resetting t1 here
        /// starts the cooldown, and SKK1 does the spawning.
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
        /// Spawns three skil1 copies at 0.3, 0.6 and 0.9 s after the cast. Each appears at the x
        /// that k1, k11 or k111 has at that moment, with the prefab's own y and z.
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


        /// <summary>
        /// The tag checks are separate ifs. The stone check at the end applies to any collider
        /// whose SpriteRenderer is on the "stone" sorting layer, tagged or not.
        /// </summary>
        void OnTriggerEnter2D(Collider2D col)
        {
            if (col.tag == "danh")
            {
                GetComponent<AudioSource>().Play();
                hurt = true;
                hurt1 = true;

                // Range(1, 9) yields 1..8, so one hit in eight knocks down and throws the fighter
                // away from the hitter at (speed, jumpHigh), which is (10, 12) with the hitter on
                // its left. Otherwise it slides away at 5 with vertical velocity zeroed.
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

            if (col.tag == "cau")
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





            if (col.tag == "box")
            {

                hurt = true;
                hurt2 = true;
                die = true;

            }

            // Always a knockdown with a fixed sideways 10, so the throw keeps horizontal motion
            // even while sk3 has zeroed speed.
            if (col.tag == "bay")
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

            if (col.tag == "kik")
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






            // The null check comes first so that && skips sortingLayerName on colliders without a
            // SpriteRenderer. "stone" stays on until a stun timer ends in Update.
            if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
            {
                myanim.SetBool("stone", true);
            }


        }

        /// <summary>
        /// Called on every physics step of overlap, so these flags return right after Update clears
        /// them. Staying in "box" or "giu" keeps restarting the heavy stun and its Mau drain.
        /// </summary>
        void OnTriggerStay2D(Collider2D col)
        {
            if (col.tag == "box")
            {

                hurt = true;
                hurt2 = true;
                die = true;

            }

            if (col.tag == "giu")
            {

                hurt = true;
                hurt2 = true;

            }

            if (col.tag == "len")
            {
                hurt = true;
                hurt1 = true;
                die = true;
                mybody.velocity = new Vector2(0, 3);
            }


            if (col.tag == "cau")
            {

                hurt = true;
                hurt2 = true;

                // Rerolled each physics step of overlap. At 50 steps per second, the chance of no
                // knockdown in one second is (7/8)^50, about 0.1 percent.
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
