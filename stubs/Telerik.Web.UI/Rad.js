// Client script of the Telerik.Web.UI stand-in (served through WebResource.axd).
// $find(clientId) returns the client object of a stand-in control:
//   AJAX manager: ajaxRequest(argument) calls ClientEvents.OnRequestStart(sender, args) and, unless
//                 args.set_cancel(true) was called, posts back to raise the server AjaxRequest; after
//                 that postback ClientEvents.OnResponseEnd(sender, args) is called once the page is loaded.
//   RadWindow:    show(), close() (hide() is the same).
//   Loading panel: show(updatedElementId), hide(), calling OnClientShowing / OnClientHiding first.
//   Any other element (buttons, input boxes, combo boxes): get_value(), set_value(v), get_text(),
//                 set_enabled(b), get_enabled(), focus().
// RadAjaxRequest(argument) is ajaxRequest on the page's AJAX manager.
var RadClient = (function () {
    var objects = {};
    var manager = null;

    function element(id) {
        return document.getElementById(id);
    }

    function call(name, sender, args) {
        var handler = name ? window[name] : null;
        if (typeof handler === 'function') {
            handler(sender, args);
        }
    }

    function eventArgs(members) {
        var args = { cancel: false };
        args.set_cancel = function (value) { args.cancel = value; };
        args.get_cancel = function () { return args.cancel; };
        for (var name in members) {
            args[name] = members[name];
        }
        return args;
    }

    function wrap(id) {
        return {
            get_id: function () { return id; },
            get_element: function () { return element(id); },
            get_value: function () {
                var el = element(id);
                if (el.getAttribute('data-numeric')) {
                    return el.value === '' ? null : parseFloat(el.value);
                }
                return el.value;
            },
            set_value: function (value) { element(id).value = value === null ? '' : value; },
            get_text: function () {
                var el = element(id);
                return el.options && el.selectedIndex >= 0 ? el.options[el.selectedIndex].text : el.value;
            },
            set_enabled: function (enabled) { element(id).disabled = !enabled; },
            get_enabled: function () { return !element(id).disabled; },
            focus: function () { element(id).focus(); },
            dispose: function () { }
        };
    }

    function overlay(visible) {
        var el = element('RadWindowOverlay');
        if (!el) {
            el = document.createElement('div');
            el.id = 'RadWindowOverlay';
            el.style.cssText = 'position:fixed;left:0;top:0;width:100%;height:100%;z-index:3000;background-color:#000;opacity:0.3;display:none';
            document.body.appendChild(el);
        }
        el.style.display = visible ? 'block' : 'none';
    }

    function find(id) {
        if (!objects[id] && element(id)) {
            objects[id] = wrap(id);
        }
        return objects[id] || null;
    }

    // $find also answers for the stand-in's objects when MS AJAX defines its own $find.
    function hookFind() {
        var previous = window.$find;
        if (previous && previous.rad) {
            return;
        }
        var hooked = function (id, parent) {
            return find(id) || (previous ? previous(id, parent) : null);
        };
        hooked.rad = true;
        window.$find = hooked;
    }

    function add(kind, id, options) {
        var o = wrap(id);
        if (kind === 'manager' || kind === 'ajax') {
            o.ajaxRequest = function (argument) {
                var args = eventArgs({
                    get_eventTarget: function () { return options.uid; },
                    get_eventArgument: function () { return argument; },
                    set_enableAjax: function () { },
                    get_enableAjax: function () { return true; }
                });
                call(options.start, o, args);
                if (!args.cancel) {
                    // The full postback waits a moment: when leaving a box for a button sent the
                    // request, the button's own postback follows at once and goes instead.
                    var post = window.__doPostBack;
                    var timer = setTimeout(function () { window.__doPostBack = post; post(options.uid, argument); }, 300);
                    window.__doPostBack = function (target, arg) { clearTimeout(timer); window.__doPostBack = post; post(target, arg); };
                }
            };
            o.ajaxRequestWithTarget = function (target, argument) {
                __doPostBack(target, argument);
            };
            if (kind === 'manager') {
                manager = o;
            }
            if (options.response !== null) {
                document.addEventListener('DOMContentLoaded', function () {
                    call(options.end, o, eventArgs({
                        get_eventTarget: function () { return options.uid; },
                        get_eventArgument: function () { return options.response; }
                    }));
                });
            }
        } else if (kind === 'window') {
            o.show = function () {
                var el = element(id);
                if (options.modal) {
                    overlay(true);
                }
                el.style.display = 'block';
                el.style.left = Math.max(0, (window.innerWidth - el.offsetWidth) / 2) + 'px';
                el.style.top = Math.max(0, (window.innerHeight - el.offsetHeight) / 2) + 'px';
            };
            o.close = o.hide = function () {
                element(id).style.display = 'none';
                if (options.modal) {
                    overlay(false);
                }
            };
            o.isVisible = function () { return element(id).style.display !== 'none'; };
        } else if (kind === 'loading') {
            o.show = function (updatedElementId) {
                var args = eventArgs({ get_updatedElement: function () { return element(updatedElementId); } });
                call(options.showing, o, args);
                if (!args.cancel) {
                    element(id).style.display = 'block';
                }
            };
            o.hide = function (updatedElementId) {
                var args = eventArgs({ get_updatedElement: function () { return element(updatedElementId); } });
                call(options.hiding, o, args);
                element(id).style.display = 'none';
            };
        }
        objects[id] = o;
        hookFind();
    }

    // onclick of a RadButton: the OnClientClicked function, then the postback unless cancelled.
    function click(el, handler, postBack) {
        var args = eventArgs({});
        call(handler, find(el.id), args);
        if (postBack && !args.cancel) {
            __doPostBack(el.name, '');
        }
        return false;
    }

    // onchange of an input box with ClientEvents-OnValueChanged.
    function changed(el, handler) {
        var sender = find(el.id);
        call(handler, sender, eventArgs({
            get_newValue: function () { return sender.get_value(); },
            get_oldValue: function () { return el.defaultValue; }
        }));
    }

    hookFind();
    return {
        add: add,
        find: find,
        click: click,
        changed: changed,
        manager: function () { return manager; }
    };
})();

function RadAjaxRequest(argument) {
    RadClient.manager().ajaxRequest(argument);
}
