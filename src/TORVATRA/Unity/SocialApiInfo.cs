/*
 * Groups the settings for reaching the social API: an adult flag plus scheme, host and endpoint
 * strings, all set together by one constructor.
 */
using System.Security.Cryptography;
using UniRx;
using UnityEngine;
using TORVATRA.Unity.Utils;

namespace TORVATRA.Unity {
  public struct SocialApiInfo {
    public bool adult;
    public string scheme;
    public string host;
    public string endpoint;

    public SocialApiInfo(bool adult, string scheme, string host, string endpoint) {
      this.adult = adult;
      this.scheme = scheme;
      this.host = host;
      this.endpoint = endpoint;
    }
  }
}
