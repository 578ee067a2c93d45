using System;

public enum PopupKind {
    Rate,
    PaymentWindow
}

/// <summary>
/// What the payment code asks of the GUI.
/// </summary>
public static class IntegrationCallbacks {
    public static Action ShowGiftsAndBonusesPopup;
    public static Action OnRubiesChanged;

    /// <summary>Nothing in this program shows lives, so by default nothing happens.</summary>
    public static Action OnLiveGained = delegate { };

    public static void ShowPopup(PopupKind kind) {
        switch (kind) {
            case PopupKind.Rate:
                RatePopup.ShowPopup();
                break;
            case PopupKind.PaymentWindow:
                PaymentWindowPopup.ShowPopup();
                break;
        }
    }
}
