/*
 * Shows a set of buttons only while at least one of the menu objects is active. Start attaches a
 * ShowHideEvents helper to each menu object and sets the buttons from the current state. After
 * that, each helper's enable or disable raises the static Callback, which every enabled ShowHide
 * handles in Listener. Showing any menu object turns all the buttons on. Hiding one turns them off
 * only when none of that instance's menu objects is still active in the hierarchy.
 */
using System;
using System.Linq;

using UnityEngine;

namespace nyUG2232BWH707VXsDi6085WT {

    public class ShowHide : MonoBehaviour {

        public GameObject[] menu;

        public GameObject btn1;

        public GameObject btn2;

        public GameObject[] btnN;

        /// <summary>
        /// Static, so it is shared by every ShowHide: a menu object enabling under one instance
        /// also turns on the buttons of every other enabled instance.
        /// </summary>
        static Action<bool> Callback;

        /// <summary>
        /// Null menu entries and null buttons are skipped, so arrays may have gaps.
        /// </summary>
        void Listener(bool state) {
            if (state) {
                if (btn1 != null) {
                    btn1.SetActive(true);
                }

                if (btn2 != null) {
                    btn2.SetActive(true);
                }

                if (btnN != null) {
                    foreach (GameObject go in btnN) {
                        if (go != null) {
                            go.SetActive(true);
                        }
                    }
                }
            }
            else {
                // FindIndex gives -1 when no menu object is active, which is the only case that
                // hides the buttons.
                int index = menu.ToList().FindIndex((go) => { return go != null && go.activeInHierarchy; });
                if (index == -1) {
                    if (btn1 != null) {
                        btn1.SetActive(false);
                    }

                    if (btn2 != null) {
                        btn2.SetActive(false);
                    }

                    if (btnN != null) {
                        foreach (GameObject go in btnN) {
                            if (go != null) {
                                go.SetActive(false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Subscribing only while enabled means disabled instances ignore menu changes.
        /// </summary>
        void OnEnable() {
            ShowHide.Callback += Listener;
        }

        void OnDisable() {
            ShowHide.Callback -= Listener;
        }

        void Start() {
            bool enable = false;
            for (int i = 0; i < menu.Length; i++) {
                if (menu[i] == null) {
                    continue;
                }

                // Adding the helper to an active object runs its OnEnable at once and raises
                // Callback(true); the loop then settles the buttons to the same result.
                menu[i].AddComponent<ShowHideEvents>();

                if (menu[i].activeInHierarchy) {
                    enable = true;
                }
            }

            if (btn1 != null) {
                btn1.SetActive(enable);
            }

            if (btn2 != null) {
                btn2.SetActive(enable);
            }

            if (btnN != null) {
                foreach (GameObject go in btnN) {
                    if (go != null) {
                        go.SetActive(enable);
                    }
                }
            }
        }

        /// <summary>
        /// Forwards its object's enable and disable to Callback; the null check covers the time
        /// when no ShowHide is enabled.
        /// </summary>
        class ShowHideEvents : MonoBehaviour {
            void OnEnable() {
                if (ShowHide.Callback != null) {
                    ShowHide.Callback(true);
                }
            }

            void OnDisable() {
                if (ShowHide.Callback != null) {
                    ShowHide.Callback(false);
                }
            }
        }
    }
}
