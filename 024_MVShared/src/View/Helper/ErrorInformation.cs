/*
 * Describes an error for the view as keyed settings plus the key of the control that should get
 * focus. ErrorSetting pairs a non-empty key with any value. NewErrorDescription loads those pairs
 * into a dictionary, replacing ImagesEnum values with loaded images. Callers then look values up
 * by key or ask whether a control key is the focus one.
 */
using System;
using System.Collections.Generic;

namespace MVShared.View.Helper
{
    public class ErrorSetting {
            public string settingKey { get; set; }
            public object settingValue { get; set; }

            public ErrorSetting(string key, object val)
            {
                // Null and empty keys throw; a key made only of spaces is accepted.
                if (key == null || String.Empty == key) {
                    throw new ArgumentException("Empty setting key given!");
                }
                settingKey = key;
                settingValue = val;
            }
    }
    public class NewErrorDescription {
        public NewErrorDescription DefaultValues = null;

        public NewErrorDescription(NewErrorDescription defValues, string focus, params ErrorSetting[] set)
        {
            // With no defaults given, the instance points at itself, so DefaultValues is never
            // null after construction.
            DefaultValues = defValues != null ? defValues : this;
            Init(focus, set);
        }

        private void Init(string focus, params ErrorSetting[] set) {
            _dict = new Dictionary<string, object>();
            _focus_key = focus;

            foreach (ErrorSetting es in set)
            {
                // check for Image
                if (es.settingValue != null && typeof (MVShared.View.Helper.ImagesEnum) == es.settingValue.GetType()) {
                    // The loaded image is written back into the caller's ErrorSetting, so that
                    // object no longer holds an ImagesEnum afterwards.
                    es.settingValue = ImageLoaderExt.GetImageFromEnum((ImagesEnum?)es.settingValue);
                }

                // Two settings with the same key make Dictionary.Add throw ArgumentException.
                _dict.Add(es.settingKey, es.settingValue);
            }
        }

        private String _focus_key = null;
        private Dictionary<String, Object> _dict = null;

        public bool ThisGetsFocus(String controlKey)
        {
            return controlKey == _focus_key;
        }

        public bool contains_key(String key)
        {
            return _dict.ContainsKey(key);
        }

        /// <summary>
        /// Returns null both for a missing key and for a key stored with null; contains_key tells
        /// these apart.
        /// </summary>
        public object key_exists(String key) {
            if(!_dict.ContainsKey(key))
                return null;
            return _dict[key];
        }
    }
}
