// Client script of the Main100Height master page: the grid whose client id the list pages put in the
// hidden input Expand100GridHidden fills the window height below its top.
function ExpandGridTo100Height() {
    var hidden = document.getElementById('Expand100GridHidden');
    var grid = hidden ? document.getElementById(hidden.value) : null;
    if (grid) {
        grid.style.height = Math.max(200, window.innerHeight - grid.getBoundingClientRect().top - 20) + 'px';
    }
}

window.addEventListener('load', ExpandGridTo100Height);
window.addEventListener('resize', ExpandGridTo100Height);
