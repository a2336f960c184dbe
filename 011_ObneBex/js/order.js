// 预订表单以脚本提交：保存应答付款地址时转去付款，应答 16 位订单号时转到预订成功页，其它应答（如“联系人不能为空”）作为提示显示
function submitOrder(form) {
    var xhr = new XMLHttpRequest();
    xhr.open("POST", form.action);
    xhr.onload = function () {
        var text = xhr.responseText;
        if (/^https?:\/\//.test(text)) {
            location.href = text;
        } else if (/^\d{16}$/.test(text)) {
            location.href = "/yuding/Success?bsnID=" + text;
        } else {
            alert(text);
        }
    };
    xhr.send(new URLSearchParams(new FormData(form)));
    return false;
}
