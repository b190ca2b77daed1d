// Stand-ins for namespaces that the game names only in using-lines (Unity's scene management and
// purchasing, ootii's input, Adjust, GameAnalytics and DOTween). Nothing in them is used; each holds
// one empty marker so the namespace exists.
namespace UnityEngine.SceneManagement { class NamespaceMarker {} }
namespace UnityEngine.Purchasing { class NamespaceMarker {} }
namespace UnityEngine.Purchasing.Security { class NamespaceMarker {} }
namespace com.ootii.Input { class NamespaceMarker {} }
namespace com.adjust.sdk { class NamespaceMarker {} }
namespace GameAnalyticsSDK { class NamespaceMarker {} }
namespace DG.Tweening { class NamespaceMarker {} }
