// STAND-IN for Stripe.js (card payments), not Stripe's code: it offers only the calls the web app's app.js makes
// (Stripe(key, { stripeAccount }), elements({ clientSecret }), create("payment").mount(selector), confirmPayment(...)).
// It takes no card details and charges nothing. It declines every payment unless a test's own call,
// stripeStandInSetPays(true), tells it to pay; then it goes to the return URL as Stripe does after a payment.
(function () {
    let pays = false;

    window.stripeStandInSetPays = function (value) {
        pays = value === true;
    };

    window.Stripe = function (publishableKey, options) {
        if (!publishableKey) {
            throw new Error("Stripe(): a publishable key is required.");
        }

        return {
            elements: function (elementsOptions) {
                const clientSecret = elementsOptions && elementsOptions.clientSecret;
                return {
                    clientSecret: clientSecret,
                    create: function () {
                        return {
                            mount: function (selector) {
                                const target = document.querySelector(selector);
                                if (target) {
                                    target.innerHTML = '<div class="border rounded p-3 text-muted">Card details (Stripe stand-in, account '
                                        + ((options && options.stripeAccount) || "-") + ')</div>';
                                }
                            }
                        };
                    }
                };
            },

            confirmPayment: function (params) {
                const elements = params && params.elements;
                if (!elements || !elements.clientSecret || elements.clientSecret.indexOf("_secret_") < 0) {
                    return Promise.resolve({ error: { type: "invalid_request_error", message: "The payment intent is missing." } });
                }
                if (!pays) {
                    return Promise.resolve({ error: { type: "card_error", code: "card_declined", message: "Your card was declined." } });
                }

                const paymentIntent = elements.clientSecret.split("_secret_")[0];
                window.location.href = params.confirmParams.return_url
                    + "?payment_intent=" + encodeURIComponent(paymentIntent)
                    + "&payment_intent_client_secret=" + encodeURIComponent(elements.clientSecret)
                    + "&redirect_status=succeeded";
                // Like Stripe.js, a payment that goes through leaves the page instead of resolving.
                return new Promise(function () { });
            }
        };
    };
})();
