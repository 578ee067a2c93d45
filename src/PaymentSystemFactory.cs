using UnityEngine;

public static class PaymentSystemFactory {
    /// <summary>
    /// Adds the Integration that runs the service's coroutines to holder; with useProxy the service
    /// is reached through a ProxyPaymentService.
    /// </summary>
    public static AbstractPaymentService CreatePaymentService(GameObject holder, string parameters, bool useProxy) {
        Integration.instance = holder.AddComponent<Integration>();
        AbstractPaymentService service = new DefaultPaymentService();
        if (!useProxy) {
            return service;
        }
        ProxyPaymentService proxy = new ProxyPaymentService();
        proxy.SetPaymentService(service);
        return proxy;
    }
}
