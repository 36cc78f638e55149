/*
 * Holds one shared LanguageManager and two registries: UIWords labels and UISpriteLanguage
 * sprites. Components enter and leave the registries through the Add and Remove methods.
 * ChangeLanguage stores the new language name and then has every registered label reload its words
 * and every sprite swap its image. The Instance getter first looks for a manager already in the
 * scene and creates one on a new GameObject only if none exists, so callers can use it before any
 * manager has been placed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LanguageManager : MonoBehaviour
{
            
            // An instance of the Singleton Pattern
            private static LanguageManager _instance;
            public static LanguageManager Instance
            {
                        get
                        {
                                    // Resolves the instance lazily: first any manager found in the
                                    // scene, then, only if none is found, a newly created one.
                                    if (_instance == null)
                                    {
                                                _instance = FindObjectOfType<LanguageManager>();
                                    }
                                    if (_instance == null)
                                    {
                                                GameObject go = new GameObject("LanguageManager");
                                                _instance = go.AddComponent<LanguageManager>();
                                                // Only the manager created by this getter is marked
                                                // here to survive scene loads; a manager found in
                                                // the scene is left with its normal lifetime.
                                                DontDestroyOnLoad(_instance);
                                    }
                                    return _instance;
                        }
            }

            List<UISpriteLanguage> all_sprites = new List<UISpriteLanguage>();
            List<UIWords> all_labels = new List<UIWords>();

            public string CurrentLanguage = "english";

            /// <summary>
            /// Each manager starts with empty registries.
            /// </summary>
            void Awake()
            {
                        all_sprites = new List<UISpriteLanguage>();
                        all_labels = new List<UIWords>();
            }

            public void ChangeLanguage(string language)
            {
                        // Asking for the language already in use returns early, so no label or
                        // sprite is refreshed.
                        if(this.CurrentLanguage == language) {
                            return;
                        }

                        // The new name is stored before any refresh runs.
                        this.CurrentLanguage = language;

                        foreach (UIWords words in all_labels)
                        {
                                    words.InitWords();
                        }

                        foreach (UISpriteLanguage spriteLanguage in all_sprites)
                        {
                                    spriteLanguage.ChangeTheSprite();
                        }

            }

            public void AddSprite(UISpriteLanguage sprite)
            {
                        // The Contains check keeps each sprite registered at most once, so
                        // repeated Add calls don't make it refresh more than once per change.
                        if (!all_sprites.Contains(sprite))
                        {
                                    all_sprites.Add(sprite);
                        }
            }

            public void RemoveSprite(UISpriteLanguage sprite)
            {
                        // Removing a sprite that was never registered does nothing.
                        if (all_sprites.Contains(sprite))
                        {
                                    all_sprites.Remove(sprite);
                        }
            }

            public void AddLabel(UIWords label)
            {
                        // As with sprites, a label is added only once no matter how often it
                        // registers.
                        if (!all_labels.Contains(label))
                        {
                                    all_labels.Add(label);
                        }
            }

            public void RemoveLabel(UIWords label)
            {
                        if (all_labels.Contains(label))
                        {
                                    all_labels.Remove(label);
                        }
            }
}
