/*
 * Holds process-wide listener registries as static readonly collections, created when the class is
 * first used, so none is ever null and every facade shares the same instances. Readonly fixes only
 * which collection each field points to; listeners come and go through Add and Remove on the
 * collections themselves.
 */
using System.Collections.Generic;

/// <summary>
/// The listeners registered with the SDK facades, which the callback manager calls when the native
/// side reports an event. The after-event lists keep a listener added twice; the sets keep it once.
/// </summary>
public static class RENRELIAEventListener
{
	/// <summary>
	/// A List keeps registration order and duplicates. Registering listener A twice gives Count 2,
	/// so a foreach over the list reaches A twice. List.Remove deletes only the first match, so A
	/// needs two Remove calls to be gone.
	/// </summary>
	public static readonly List<RENRELIACore.RENRELIAAfterLoginListener> afterLoginListenerList = new List<RENRELIACore.RENRELIAAfterLoginListener>();
	public static readonly List<RENRELIACore.RENRELIAAfterLogoutListener> afterLogoutListenerList = new List<RENRELIACore.RENRELIAAfterLogoutListener>();
	public static readonly List<RENRELIACore.RENRELIAAfterResetAccountListener> afterResetAccountListenerList = new List<RENRELIACore.RENRELIAAfterResetAccountListener>();
	public static readonly List<RENRELIACore.RENRELIAAfterMappingToAccountListener> afterMappingToAccountListenerList = new List<RENRELIACore.RENRELIAAfterMappingToAccountListener>();

	/// <summary>
	/// HashSet.Add returns false and changes nothing when the listener is already present by its
	/// type's equality. Registering A twice leaves Count 1, and one Remove takes it out. A HashSet
	/// gives no iteration order, so nothing may rely on the order these listeners were added.
	/// </summary>
	public static readonly HashSet<RENRELIACore.RENRELIABeforeLoginListener> sReceiveBeforeLoginListenerSet = new HashSet<RENRELIACore.RENRELIABeforeLoginListener>();
	public static readonly HashSet<RENRELIACore.RENRELIABeforeLogoutListener> sReceiveBeforeLogoutListenerSet = new HashSet<RENRELIACore.RENRELIABeforeLogoutListener>();
	public static readonly HashSet<RENRELIACore.RENRELIABeforeResetAccountListener> sReceiveBeforeResetAccountListenerSet = new HashSet<RENRELIACore.RENRELIABeforeResetAccountListener>();
	public static readonly HashSet<RENRELIACore.RENRELIABeforeMappingToAccountListener> sReceiveBeforeMappingToAccountListenerSet = new HashSet<RENRELIACore.RENRELIABeforeMappingToAccountListener>();

	public static readonly HashSet<RENRELIAMyProfile.RENRELIAChangeMyProfileListener> sChangeMyProfileListenerSet = new HashSet<RENRELIAMyProfile.RENRELIAChangeMyProfileListener>();
	public static readonly HashSet<RENRELIAMessage.RENRELIAReceiveMessageListener> sReceiveMessageListenerSet = new HashSet<RENRELIAMessage.RENRELIAReceiveMessageListener>();
	public static readonly HashSet<RENRELIAMessage.RENRELIAReceivePacketListener> sReceivePacketListenerSet = new HashSet<RENRELIAMessage.RENRELIAReceivePacketListener>();
	public static readonly HashSet<RENRELIAMessage.RENRELIAReceivePushNotificationListener> sReceivePushNotificationListenerSet = new HashSet<RENRELIAMessage.RENRELIAReceivePushNotificationListener>();

	public static readonly HashSet<RENRELIAUiLauncher.RENRELIAUiEventListener> sUiEventListnerSet = new HashSet<RENRELIAUiLauncher.RENRELIAUiEventListener>();
}
