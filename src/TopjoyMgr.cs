/*
 * Relays Tapjoy SDK events to Lua. While the component is enabled, a handler is subscribed to each
 * static event of Tapjoy and TJPlacement. Each handler calls LuaFramework.Util.CallMethod with
 * "LSdkCallback", a method name equal to its own name, and the event's arguments. OnEnable and
 * OnDisable add and remove the same handler set, so the subscriptions stay balanced across enable
 * cycles. The connect and set-user-ID handlers also write a log line before forwarding.
 */
using UnityEngine;
using TapjoyUnity;

public class TopjoyMgr : MonoBehaviour {
	/// <summary>
	/// Binding here rather than in Start means that re-enabling after OnDisable subscribes again.
	/// Because the events are static, a second enabled instance adds its own handlers, and Lua then
	/// receives each event twice.
	/// </summary>
	void OnEnable () {
		BindNormalCb();
		BindPlacementCb();
	}

	/// <summary>
	/// Covers connect, currency award, earn, balance, spend, user ID and video events. Each
	/// subscription added here needs a matching removal in RemoveNormalCb, or the static event
	/// keeps calling this component after it is disabled.
	/// </summary>
	private void BindNormalCb(){
		Tapjoy.OnAwardCurrencyResponse += AwardCurrencyResponse;
		Tapjoy.OnAwardCurrencyResponseFailure += AwardCurrencyFailureResponse;

		Tapjoy.OnConnectSuccess += ConnectSuccessResponse;
		Tapjoy.OnConnectFailure += ConnectFailureResponse;

		Tapjoy.OnEarnedCurrency += EarnedCurrencyResponse;

		Tapjoy.OnGetCurrencyBalanceResponse += GetCurrencyBalanceResponse;
		Tapjoy.OnGetCurrencyBalanceResponseFailure += GetCurrencyBalanceFailureResponse;

		Tapjoy.OnSetUserIDSuccess += SetUserIDSeccessResponse;
		Tapjoy.OnSetUserIDFailure += SetUserIDFailureResponse;

		Tapjoy.OnSpendCurrencyResponse += SpendCurrencyResponse;
		Tapjoy.OnSpendCurrencyResponseFailure += SpendCurrencyFailureResponse;

		Tapjoy.OnVideoComplete += VideoCompleteResponse;
		Tapjoy.OnVideoError += VideoErrorResponse;
		Tapjoy.OnVideoStart += VideoStartResponse;
	}

	/// <summary>
	/// Placement events pass the TJPlacement that raised them, and every handler forwards it so Lua
	/// can tell placements apart.
	/// </summary>
	private void BindPlacementCb(){
		TJPlacement.OnContentDismiss += PMContentDismissResponse;
		TJPlacement.OnContentReady += PMContentReadyResponse;
		TJPlacement.OnContentShow += PMContentShowResponse;
		TJPlacement.OnPurchaseRequest += PMPurchaseRequestResponse;
		TJPlacement.OnRequestFailure += PMRequestFailureResponse;
		TJPlacement.OnRequestSuccess += PMRequestSuccessResponse;
		TJPlacement.OnRewardRequest += PMRewardRequestResponse;
		TJPlacement.OnVideoComplete += PMVideoCompleteResponse;
		TJPlacement.OnVideoError += PMVideoErrorResponse;
		TJPlacement.OnVideoStart += PMVideoStartResponse;
	}

	/// <summary>
	/// Must mirror BindNormalCb. Any handler missing here stays subscribed after disable.
	/// </summary>
	private void RemoveNormalCb(){
		Tapjoy.OnAwardCurrencyResponse -= AwardCurrencyResponse;
		Tapjoy.OnAwardCurrencyResponseFailure -= AwardCurrencyFailureResponse;

		Tapjoy.OnConnectSuccess -= ConnectSuccessResponse;
		Tapjoy.OnConnectFailure -= ConnectFailureResponse;

		Tapjoy.OnEarnedCurrency -= EarnedCurrencyResponse;

		Tapjoy.OnGetCurrencyBalanceResponse -= GetCurrencyBalanceResponse;
		Tapjoy.OnGetCurrencyBalanceResponseFailure -= GetCurrencyBalanceFailureResponse;

		Tapjoy.OnSetUserIDSuccess -= SetUserIDSeccessResponse;
		Tapjoy.OnSetUserIDFailure -= SetUserIDFailureResponse;

		Tapjoy.OnSpendCurrencyResponse -= SpendCurrencyResponse;
		Tapjoy.OnSpendCurrencyResponseFailure -= SpendCurrencyFailureResponse;

		Tapjoy.OnVideoComplete -= VideoCompleteResponse;
		Tapjoy.OnVideoError -= VideoErrorResponse;
		Tapjoy.OnVideoStart -= VideoStartResponse;
	}

	/// <summary>
	/// Must mirror BindPlacementCb for the same reason.
	/// </summary>
	private void RemovePlacementCb(){
		TJPlacement.OnContentDismiss -= PMContentDismissResponse;
		TJPlacement.OnContentReady -= PMContentReadyResponse;
		TJPlacement.OnContentShow -= PMContentShowResponse;
		TJPlacement.OnPurchaseRequest -= PMPurchaseRequestResponse;
		TJPlacement.OnRequestFailure -= PMRequestFailureResponse;
		TJPlacement.OnRequestSuccess -= PMRequestSuccessResponse;
		TJPlacement.OnRewardRequest -= PMRewardRequestResponse;
		TJPlacement.OnVideoComplete -= PMVideoCompleteResponse;
		TJPlacement.OnVideoError -= PMVideoErrorResponse;
		TJPlacement.OnVideoStart -= PMVideoStartResponse;
	}

	private void ConnectSuccessResponse()
	{
		GameLogger.Log("-------------------------->>>>>> C# ConnectSuccessResponse");
		LuaFramework.Util.CallMethod("LSdkCallback", "ConnectSuccessResponse");
	}

	private void ConnectFailureResponse()
	{
		GameLogger.Log("-------------------------->>>>>> C# ConnectFailureResponse");
		LuaFramework.Util.CallMethod("LSdkCallback", "ConnectFailureResponse");
	}

	/// <summary>
	/// Currency handlers forward the currency name and the amount or balance unchanged, as string
	/// and int.
	/// </summary>
	private void AwardCurrencyResponse(string currencyName, int balance)
	{
		LuaFramework.Util.CallMethod("LSdkCallback", "AwardCurrencyResponse", currencyName, balance);
	}

	/// <summary>
	/// Failure handlers forward only the SDK's error message.
	/// </summary>
	private void AwardCurrencyFailureResponse(string errorMessage)
	{
		LuaFramework.Util.CallMethod("LSdkCallback", "AwardCurrencyFailureResponse", errorMessage);
	}

	private void EarnedCurrencyResponse(string currencyName, int amount)
	{
		LuaFramework.Util.CallMethod("LSdkCallback", "EarnedCurrencyResponse", currencyName, amount);
	}

	private void GetCurrencyBalanceResponse(string currencyName, int balance)
	{
		LuaFramework.Util.CallMethod("LSdkCallback", "GetCurrencyBalanceResponse", currencyName, balance);
	}

	private void GetCurrencyBalanceFailureResponse(string errorMessage)
	{
		LuaFramework.Util.CallMethod("LSdkCallback", "GetCurrencyBalanceFailureResponse", errorMessage);
	}

	private void SetUserIDSeccessResponse()
	{
		GameLogger.Log("-------------------------->>>>>> C# SetUserIDSeccessResponse");
		// Lua must define the method with this exact spelling, since the string is used as the
		// method name.
		LuaFramework.Util.CallMethod("LSdkCallback", "SetUserIDSeccessResponse");
	}

	private void SetUserIDFailureResponse(string errorMessage)
	{
		// The error text is both logged here and forwarded to Lua.
		GameLogger.Log("-------------------------->>>>>> C# SetUserIDFailureResponse:" + errorMessage);
		LuaFramework.Util.CallMethod("LSdkCallback", "SetUserIDFailureResponse", errorMessage);
	}

	private void SpendCurrencyResponse(string currencyName, int balance)
	{
		LuaFramework.Util.CallMethod("LSdkCallback", "SpendCurrencyResponse", currencyName, balance);
	}

	private void SpendCurrencyFailureResponse(string errorMessage)
	{
		LuaFramework.Util.CallMethod("LSdkCallback", "SpendCurrencyFailureResponse", errorMessage);
	}

	private void VideoCompleteResponse(){
		LuaFramework.Util.CallMethod("LSdkCallback", "VideoCompleteResponse");
	}

	private void VideoErrorResponse(string errorMessage){
		LuaFramework.Util.CallMethod("LSdkCallback", "VideoErrorResponse", errorMessage);
	}

	private void VideoStartResponse(){
		LuaFramework.Util.CallMethod("LSdkCallback", "VideoStartResponse");
	}

	private void PMContentDismissResponse(TJPlacement placement)
	{
		LuaFramework.Util.CallMethod("LSdkCallback", "PMContentDismissResponse", placement);
	}

	private void PMContentReadyResponse(TJPlacement placement)
	{
		LuaFramework.Util.CallMethod("LSdkCallback", "PMContentReadyResponse", placement);
	}

	private void PMContentShowResponse(TJPlacement placement)
	{
		LuaFramework.Util.CallMethod("LSdkCallback", "PMContentShowResponse", placement);
	}

	private void PMPurchaseRequestResponse(TJPlacement placement, TJActionRequest request, string productId)
	{
		// The placement and the action request are passed to Lua as objects, together with the
		// product ID string.
		LuaFramework.Util.CallMethod("LSdkCallback", "PMPurchaseRequestResponse", placement, request, productId);
	}

	private void PMRequestFailureResponse(TJPlacement placement, string error)
	{
		LuaFramework.Util.CallMethod("LSdkCallback", "PMRequestFailureResponse", placement, error);
	}

	private void PMRequestSuccessResponse(TJPlacement placement)
	{
		LuaFramework.Util.CallMethod("LSdkCallback", "PMRequestSuccessResponse", placement);
	}

	private void PMRewardRequestResponse(TJPlacement placement, TJActionRequest request, string itemId, int quantity)
	{
		// Unlike the purchase handler, this one does not pass the TJActionRequest, so Lua receives
		// only the placement, item ID and quantity.
		LuaFramework.Util.CallMethod("LSdkCallback", "PMRewardRequestResponse", placement, itemId, quantity);
	}

	private void PMVideoCompleteResponse(TJPlacement placement)
	{
		LuaFramework.Util.CallMethod("LSdkCallback", "PMVideoCompleteResponse", placement);
	}

	private void PMVideoErrorResponse(TJPlacement placement, string errorMessage)
	{
		// Video errors from a placement carry both the placement and the message, while the
		// account-level VideoErrorResponse carries only the message.
		LuaFramework.Util.CallMethod("LSdkCallback", "PMVideoErrorResponse", placement, errorMessage);
	}

	private void PMVideoStartResponse(TJPlacement placement)
	{
		LuaFramework.Util.CallMethod("LSdkCallback", "PMVideoStartResponse", placement);
	}
	
	/// <summary>
	/// Unsubscribes everything bound in OnEnable, so no SDK callback reaches this component while it
	/// is disabled.
	/// </summary>
	void OnDisable(){
		RemoveNormalCb();
		RemovePlacementCb();
	}
}
