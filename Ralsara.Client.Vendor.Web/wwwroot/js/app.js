// The browser side of the vendor library's AppJS and OrderService, over Bootstrap's JS and Flickity.
// The outlet map is a stand-in for a map renderer: a plain list of outlet markers in #outlet-map.

function bootstrapElement(id) {
    return document.getElementById(id);
}

window.addCss = function (cssUrl) {
    if (document.querySelector('link[href="' + cssUrl + '"]')) {
        return;
    }
    const link = document.createElement("link");
    link.rel = "stylesheet";
    link.href = cssUrl;
    document.head.appendChild(link);
};

// A Flickity carousel on each element of the selector, such as the order page's row of category links.
window.flickityInit = function (selector) {
    document.querySelectorAll(selector).forEach(function (element) {
        new Flickity(element, { cellAlign: "left", contain: true, pageDots: false, prevNextButtons: false });
    });
};

// The outlet map is not a map renderer: it lists one marker a outlet in #outlet-map, and picking one calls back into .NET.
window.outletMapInit = function () {
    const map = document.getElementById("outlet-map");
    if (map) {
        map.innerHTML = '<div class="outlet-map-markers d-flex flex-wrap gap-2 justify-content-center"></div>';
    }
};

window.addOutletToMap = function (outlet, isOpen, objRef) {
    const markers = document.querySelector("#outlet-map .outlet-map-markers");
    if (!markers) {
        return;
    }
    const marker = document.createElement("button");
    marker.type = "button";
    marker.className = "outlet-map-marker btn " + (isOpen ? "btn-success" : "btn-outline-secondary");
    marker.textContent = outlet.name + (isOpen ? " (Open)" : " (Closed)");
    marker.addEventListener("click", function () {
        objRef.invokeMethodAsync("OutletSelected", outlet.friendlyId);
    });
    markers.appendChild(marker);
};

// Every marker is always in view in the list.
window.outletMapFitBounds = function () {
};

window.carouselGetOrCreateInstance = function (id) {
    const element = bootstrapElement(id);
    if (element) {
        bootstrap.Carousel.getOrCreateInstance(element);
    }
};

window.modalShow = function (id) {
    const element = bootstrapElement(id);
    if (element) {
        bootstrap.Modal.getOrCreateInstance(element).show();
    }
};

window.modalHide = function (id) {
    const element = bootstrapElement(id);
    if (element) {
        bootstrap.Modal.getOrCreateInstance(element).hide();
    }
};

window.modalToggle = function (id) {
    const element = bootstrapElement(id);
    if (element) {
        bootstrap.Modal.getOrCreateInstance(element).toggle();
    }
};

window.collapseShow = function (id) {
    const element = bootstrapElement(id);
    if (element) {
        bootstrap.Collapse.getOrCreateInstance(element, { toggle: false }).show();
    }
};

window.collapseHide = function (id) {
    const element = bootstrapElement(id);
    if (element) {
        bootstrap.Collapse.getOrCreateInstance(element, { toggle: false }).hide();
    }
};

window.toastShow = function (id) {
    const element = bootstrapElement(id);
    if (element) {
        bootstrap.Toast.getOrCreateInstance(element).show();
    }
};

window.localStorageSetItem = function (key, value) {
    localStorage.setItem(key, value);
};

window.localStorageGetItem = function (key) {
    return localStorage.getItem(key);
};

window.localStorageRemoveItem = function (key) {
    localStorage.removeItem(key);
};

// Card payments with Stripe.js: "" when all went well, else the error message.
let stripe = null;
let stripeElements = null;

window.paymentstripeInit = function (stripeClientKey, paymentIntentClientSecret, connectedAccountId) {
    try {
        stripe = Stripe(stripeClientKey, { stripeAccount: connectedAccountId });
        stripeElements = stripe.elements({ clientSecret: paymentIntentClientSecret });
        stripeElements.create("payment").mount("#payment-element");
        return "";
    } catch (e) {
        return e.message;
    }
};

window.paymentstripePayAsync = async function (returnUrl) {
    if (!stripe || !stripeElements) {
        return "The card payment is not ready.";
    }
    const result = await stripe.confirmPayment({ elements: stripeElements, confirmParams: { return_url: returnUrl } });
    return result && result.error ? result.error.message : "";
};
