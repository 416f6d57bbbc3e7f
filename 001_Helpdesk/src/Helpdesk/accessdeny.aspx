<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>拒绝访问</title></head>
<body>
    <h3>拒绝访问：该文件夹或文件无法读取。</h3>
    <p><a href="javascript:history.back()">返回</a></p>
</body>
</html>
