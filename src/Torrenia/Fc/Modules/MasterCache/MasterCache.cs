using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using UnityEngine;

namespace Torrenia.Fc.Modules.MasterCache {
    /// <summary>
    /// マスターのキャッシュ。マスターデータを1つのキーで引けるように持ち、
    /// アプリとマスターのバージョンと一緒に端末のファイルへ保存する。
    /// </summary>
    /// <typeparam name="T1">マスタークラス</typeparam>
    /// <typeparam name="T2">マスターデータのクラス</typeparam>
    public abstract class MasterCache<T1, T2> where T1 : MasterCache<T1, T2>, new() {
        class CacheFile {
            public string ApplicationVersion { get; set; }
            public string MasterVersion { get; set; }
            public T2[] Masters { get; set; }
        }

        static readonly T1 instance = new T1();

        static Dictionary<int, T2> masters = new Dictionary<int, T2>();

        /// <summary>
        /// マスターデータは外から書き換えられないので、非公開のsetterも読み書きする
        /// </summary>
        static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions {
            TypeInfoResolver = new DefaultJsonTypeInfoResolver {
                Modifiers = {
                    typeInfo => {
                        foreach (var property in typeInfo.Properties) {
                            var info = property.AttributeProvider as PropertyInfo;
                            if (property.Set == null && info != null && info.GetSetMethod(true) != null) {
                                property.Set = (obj, value) => info.SetValue(obj, value);
                            }
                        }
                    }
                }
            }
        };

        static string CachePath {
            get { return Path.Combine(Application.persistentDataPath, "MasterCache", typeof(T1).Name + ".json"); }
        }

        /// <summary>
        /// マスターデータのキー
        /// </summary>
        protected abstract int GetMasterKey(T2 master);

        /// <summary>
        /// 保存したキャッシュを読めなかったとき
        /// </summary>
        protected virtual void OnLoadCacheError() {
        }

        /// <summary>
        /// キーのマスターデータ、無ければdefault
        /// </summary>
        protected static T2 GetMaster(int key) {
            T2 master;
            return masters.TryGetValue(key, out master) ? master : default(T2);
        }

        /// <summary>
        /// 保存したキャッシュが同じアプリとマスターのバージョンのものか
        /// </summary>
        public static bool CheckVersion(string applicationVersion, string masterVersion) {
            try {
                var file = ReadCacheFile();
                return masterVersion != null && file.ApplicationVersion == applicationVersion && file.MasterVersion == masterVersion;
            }
            catch (Exception) {
                return false;
            }
        }

        /// <summary>
        /// マスターデータを入れ替える
        /// </summary>
        public static void SetMaster(T2[] masterArray) {
            var newMasters = new Dictionary<int, T2>();
            foreach (var master in masterArray) {
                newMasters[instance.GetMasterKey(master)] = master;
            }
            masters = newMasters;
        }

        /// <summary>
        /// 今のマスターデータをバージョンと一緒に保存する
        /// </summary>
        public static void SaveCache(string applicationVersion, string masterVersion) {
            var file = new CacheFile {
                ApplicationVersion = applicationVersion,
                MasterVersion = masterVersion,
                Masters = new List<T2>(masters.Values).ToArray(),
            };
            Directory.CreateDirectory(Path.GetDirectoryName(CachePath));
            File.WriteAllText(CachePath, JsonSerializer.Serialize(file, jsonOptions));
        }

        /// <summary>
        /// 保存したマスターデータを読み込む
        /// </summary>
        public static void LoadCache() {
            try {
                SetMaster(ReadCacheFile().Masters);
            }
            catch (Exception e) {
                Debug.LogException(e);
                instance.OnLoadCacheError();
            }
        }

        static CacheFile ReadCacheFile() {
            return JsonSerializer.Deserialize<CacheFile>(File.ReadAllText(CachePath), jsonOptions);
        }
    }
}
