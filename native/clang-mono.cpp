// libclang-mono: the bodies of the assembly's InternalCall methods, on Clang 14's C++ API.
// `this` of a wrapper class arrives as its MonoObject (its native pointer is read from the Handle
// property's backing field); `this` of a value type arrives as a pointer to its bytes. Value types
// cross by value in the managed layouts, strings as Mono strings.
#include <clang/AST/ASTContext.h>
#include <clang/AST/Attr.h>
#include <clang/AST/Decl.h>
#include <clang/AST/DeclObjC.h>
#include <clang/AST/Expr.h>
#include <clang/AST/ExprObjC.h>
#include <clang/AST/NestedNameSpecifier.h>
#include <clang/AST/Type.h>
#include <clang/Basic/Module.h>
#include <clang/Basic/SourceManager.h>
#include <clang/Frontend/ASTUnit.h>
#include <clang/Frontend/CompilerInstance.h>
#include <clang/Lex/Preprocessor.h>
#include <clang/Serialization/PCHContainerOperations.h>
#include <clang/Tooling/CompilationDatabase.h>
#include <clang/Tooling/Tooling.h>
#include <llvm/Support/raw_ostream.h>

#include <mono/metadata/appdomain.h>
#include <mono/metadata/class.h>
#include <mono/metadata/debug-helpers.h>
#include <mono/metadata/exception.h>
#include <mono/metadata/loader.h>
#include <mono/metadata/object.h>

#include <cstring>
#include <memory>
#include <mutex>
#include <string>
#include <unordered_map>
#include <vector>

using namespace clang;

namespace {

// ---- Marshalling helpers ----

void *HandleOf(MonoObject *obj) {
  static std::mutex lock;
  static std::unordered_map<MonoClass *, int> offsets;
  if (!obj)
    return nullptr;
  MonoClass *klass = mono_object_get_class(obj);
  int offset;
  {
    std::lock_guard<std::mutex> guard(lock);
    auto found = offsets.find(klass);
    if (found != offsets.end()) {
      offset = found->second;
    } else {
      MonoClassField *field = nullptr;
      for (MonoClass *k = klass; k && !field; k = mono_class_get_parent(k))
        field = mono_class_get_field_from_name(k, "<Handle>k__BackingField");
      offset = field ? (int)mono_field_get_offset(field) : -1;
      offsets[klass] = offset;
    }
  }
  return offset < 0 ? nullptr : *(void **)((char *)obj + offset);
}

template <typename T> T *Self(MonoObject *obj) { return static_cast<T *>(HandleOf(obj)); }

MonoString *Str(llvm::StringRef s) {
  return mono_string_new_len(mono_domain_get(), s.data(), (unsigned)s.size());
}

MonoString *StrOrNull(const char *s) { return s ? mono_string_new(mono_domain_get(), s) : nullptr; }

std::string Utf8(MonoString *s) {
  if (!s)
    return std::string();
  char *text = mono_string_to_utf8(s);
  std::string result(text);
  mono_free(text);
  return result;
}

// Managed value layouts.
struct MSourceRange { uint32_t begin, end; };
struct MFullSourceLoc { uint32_t loc; const SourceManager *sm; };
struct MPresumedLoc { const char *filename; uint32_t line, column, includeLoc; };

uint32_t Raw(SourceLocation loc) { return loc.getRawEncoding(); }
SourceLocation Loc(uint32_t raw) { return SourceLocation::getFromRawEncoding(raw); }
int32_t RawFID(FileID fid) { return (int32_t)fid.getHashValue(); }
FileID FID(int32_t raw) { FileID fid; std::memcpy(&fid, &raw, sizeof raw); return fid; }

// The managed NativeEnumerator: current and end bound the range, next and getValue walk it.
struct Iter;
typedef int (*IterNext)(Iter *);
typedef void *(*IterGetValue)(Iter *);
struct Iter { void *current, *end; IterNext next; IterGetValue getValue; };

int PtrArrayNext(Iter *it) {
  it->current = (char *)it->current + sizeof(void *);
  return it->current != it->end;
}
void *PtrArrayValue(Iter *it) { return *(void **)it->current; }

template <typename P> void PtrArray(Iter *it, P *const *begin, P *const *end) {
  it->current = (void *)begin;
  it->end = (void *)end;
  it->next = PtrArrayNext;
  it->getValue = PtrArrayValue;
  if (begin == end)
    it->current = it->end = nullptr;
}

int DeclChainNext(Iter *it) {
  it->current = static_cast<Decl *>(it->current)->getNextDeclInContext();
  return it->current != it->end;
}
void *CurrentValue(Iter *it) { return it->current; }

// ---- Callbacks into managed code ----

MonoMethod *FindMethod(MonoObject *obj, const char *description) {
  MonoMethodDesc *desc = mono_method_desc_new(description, true);
  MonoMethod *method = nullptr;
  for (MonoClass *k = mono_object_get_class(obj); k && !method; k = mono_class_get_parent(k))
    method = mono_method_desc_search_in_class(desc, k);
  mono_method_desc_free(desc);
  return method;
}

// Keeps every unit alive for the wrappers handed out; one driver run is allowed per process.
std::vector<std::unique_ptr<ASTUnit>> &Units() {
  static std::vector<std::unique_ptr<ASTUnit>> units;
  return units;
}

// ---- Driver and AstReader ----

int Driver_RunInternal(MonoObject *self, MonoArray *args, MonoString *astOutputPath, MonoObject *) {
  std::vector<std::string> storage;
  for (uintptr_t i = 0, n = mono_array_length(args); i < n; i++)
    storage.push_back(Utf8(mono_array_get(args, MonoString *, i)));
  std::vector<const char *> argv;
  for (auto &arg : storage)
    argv.push_back(arg.c_str());
  int argc = (int)argv.size();
  std::string error;
  auto database = tooling::FixedCompilationDatabase::loadFromCommandLine(argc, argv.data(), error);
  if (!database) {
    llvm::errs() << error;
    return 1;
  }
  std::vector<std::string> inputs(storage.begin() + 1, storage.begin() + argc);
  tooling::ClangTool tool(*database, inputs);
  std::vector<std::unique_ptr<ASTUnit>> units;
  int status = tool.buildASTs(units);
  MonoMethod *handler = FindMethod(self, "Clang.Driver:HandleTranslationUnit(intptr)");
  MonoObject *exception = nullptr;
  std::string output = Utf8(astOutputPath);
  for (auto &unit : units) {
    if (unit->getDiagnostics().hasErrorOccurred())
      status = 1;
    void *tu = unit->getASTContext().getTranslationUnitDecl();
    void *params[] = {&tu};
    mono_runtime_invoke(handler, self, params, &exception);
    if (!output.empty() && unit->Save(output))
      status = 1;
    Units().push_back(std::move(unit));
    if (exception)
      break;
  }
  if (exception)
    mono_raise_exception((MonoException *)exception);
  return status;
}

MonoBoolean AstReader_LoadInternal(MonoObject *self, MonoString *astPath) {
  IntrusiveRefCntPtr<DiagnosticsEngine> diagnostics =
      CompilerInstance::createDiagnostics(new DiagnosticOptions());
  auto unit = ASTUnit::LoadFromASTFile(Utf8(astPath), RawPCHContainerReader(), ASTUnit::LoadEverything,
                                       diagnostics, FileSystemOptions(), false, false,
                                       CaptureDiagsKind::None, true);
  if (!unit)
    return false;
  void *context = &unit->getASTContext();
  void *preprocessor = &unit->getPreprocessor();
  Units().push_back(std::move(unit));
  MonoMethod *handler = FindMethod(self, "Clang.Ast.AstReader:HandleAstUnit(intptr,intptr)");
  void *params[] = {&context, &preprocessor};
  MonoObject *exception = nullptr;
  mono_runtime_invoke(handler, self, params, &exception);
  if (exception)
    mono_raise_exception((MonoException *)exception);
  return true;
}

// ---- Kinds ----

int Decl_GetKind(Decl *d) { return d->getKind(); }
int Type_GetTypeClass(Type *t) { return t->getTypeClass(); }
int Stmt_GetStmtClass(Stmt *s) { return s->getStmtClass(); }
int Attr_GetKind(Attr *a) { return a->getKind(); }

// ---- Declarations ----

void *Decl_GetTranslationUnitDecl(MonoObject *self) {
  return Self<Decl>(self)->getTranslationUnitDecl();
}
uint32_t Decl_GetLocation(MonoObject *self) { return Raw(Self<Decl>(self)->getLocation()); }
MSourceRange Decl_GetSourceRange(MonoObject *self) {
  SourceRange range = Self<Decl>(self)->getSourceRange();
  return {Raw(range.getBegin()), Raw(range.getEnd())};
}
MFullSourceLoc Decl_GetFullSourceLoc(MonoObject *self) {
  Decl *d = Self<Decl>(self);
  return {Raw(d->getLocation()), &d->getASTContext().getSourceManager()};
}
void *Decl_GetOwningModule(MonoObject *self) { return Self<Decl>(self)->getOwningModule(); }
void Decl_GetAttrs(MonoObject *self, Iter *it) {
  Decl *d = Self<Decl>(self);
  if (d->hasAttrs())
    PtrArray(it, d->getAttrs().begin(), d->getAttrs().end());
}
void *Decl_DeclContext_GetParent(MonoObject *self) {
  DeclContext *parent = Decl::castToDeclContext(Self<Decl>(self))->getParent();
  return parent ? Decl::castFromDeclContext(parent) : nullptr;
}
void Decl_DeclContext_GetDecls(MonoObject *self, Iter *it) {
  DeclContext *dc = Decl::castToDeclContext(Self<Decl>(self));
  it->current = dc->decls_empty() ? nullptr : *dc->decls_begin();
  it->end = nullptr;
  it->next = DeclChainNext;
  it->getValue = CurrentValue;
}
MonoString *NamedDecl_GetName(MonoObject *self) {
  NamedDecl *d = Self<NamedDecl>(self);
  return d->getDeclName().isEmpty() ? nullptr : Str(d->getNameAsString());
}
void *TranslationUnitDecl_GetAstContext(MonoObject *self) {
  return &Self<TranslationUnitDecl>(self)->getASTContext();
}

// ---- AstContext ----

void *Ctx_GetSourceManager(MonoObject *self) { return &Self<ASTContext>(self)->getSourceManager(); }
void *Ctx_GetTranslationUnitDecl(MonoObject *self) {
  return Self<ASTContext>(self)->getTranslationUnitDecl();
}
#define CTX_TYPE(Name, Getter) \
  void *Ctx_##Name(MonoObject *self) { return (void *)Self<ASTContext>(self)->Getter().getTypePtrOrNull(); }
CTX_TYPE(GetObjCInstanceType, getObjCInstanceType)
CTX_TYPE(GetObjCNSStringType, getObjCNSStringType)
CTX_TYPE(GetIntPtrType, getIntPtrType)
CTX_TYPE(GetUIntPtrType, getUIntPtrType)
CTX_TYPE(GetPointerDiffType, getPointerDiffType)
CTX_TYPE(GetSizeType, getSizeType)
CTX_TYPE(GetProcessIDType, getProcessIDType)
CTX_TYPE(GetIntMaxType, getIntMaxType)
CTX_TYPE(GetUIntMaxType, getUIntMaxType)
CTX_TYPE(GetWideCharType, getWideCharType)
void *Ctx_GetObjCIdDecl(MonoObject *self) { return Self<ASTContext>(self)->getObjCIdDecl(); }
void *Ctx_GetObjCSelDecl(MonoObject *self) { return Self<ASTContext>(self)->getObjCSelDecl(); }
void *Ctx_GetObjCClassDecl(MonoObject *self) { return Self<ASTContext>(self)->getObjCClassDecl(); }
void *Ctx_GetObjCProtocolDecl(MonoObject *self) { return Self<ASTContext>(self)->getObjCProtocolDecl(); }

// ---- Source locations ----

MPresumedLoc SM_GetPresumedLoc(MonoObject *self, uint32_t loc) {
  PresumedLoc p = Self<SourceManager>(self)->getPresumedLoc(Loc(loc));
  if (p.isInvalid())
    return {nullptr, 0, 0, 0};
  return {p.getFilename(), p.getLine(), p.getColumn(), Raw(p.getIncludeLoc())};
}
uint32_t SM_GetExpansionLoc(MonoObject *self, uint32_t loc) {
  return Raw(Self<SourceManager>(self)->getExpansionLoc(Loc(loc)));
}
MonoBoolean SM_IsInSystemHeader(MonoObject *self, uint32_t loc) {
  return Self<SourceManager>(self)->isInSystemHeader(Loc(loc));
}
uint32_t SM_GetFileOffset(MonoObject *self, uint32_t loc) {
  return Self<SourceManager>(self)->getFileOffset(Loc(loc));
}
int32_t SM_GetMainFileID(MonoObject *self) { return RawFID(Self<SourceManager>(self)->getMainFileID()); }
uint32_t SM_TranslateLineCol(MonoObject *self, int32_t fid, uint32_t line, uint32_t col) {
  return Raw(Self<SourceManager>(self)->translateLineCol(FID(fid), line, col));
}
MonoString *SM_GetBuffer(MonoObject *self, int32_t fid) {
  bool invalid = false;
  llvm::StringRef data = Self<SourceManager>(self)->getBufferData(FID(fid), &invalid);
  return invalid ? nullptr : Str(data);
}
MonoString *SM_GetBufferAtSourceLocation(MonoObject *self, int32_t fid, uint32_t loc) {
  SourceManager *sm = Self<SourceManager>(self);
  bool invalid = false;
  llvm::StringRef data = sm->getBufferData(FID(fid), &invalid);
  return invalid ? nullptr : Str(data.substr(sm->getFileOffset(Loc(loc))));
}

FullSourceLoc Full(MFullSourceLoc *self) { return FullSourceLoc(Loc(self->loc), *self->sm); }
int32_t FSL_GetFileID(MFullSourceLoc *self) { return RawFID(Full(self).getFileID()); }
void FSL_GetExpansionLoc(MFullSourceLoc *self, MFullSourceLoc *result) {
  *result = {Raw(Full(self).getExpansionLoc()), self->sm};
}
void FSL_GetSpellingLoc(MFullSourceLoc *self, MFullSourceLoc *result) {
  *result = {Raw(Full(self).getSpellingLoc()), self->sm};
}
MonoBoolean FSL_GetIsInSystemHeader(MFullSourceLoc *self) { return Full(self).isInSystemHeader(); }
void FSL_Dump(MFullSourceLoc *self) { Full(self).dump(); }

MonoString *PresumedLoc_GetFileName(MPresumedLoc *self) { return StrOrNull(self->filename); }

struct Registration { const char *name; const void *method; };

const Registration registrations[] = {
    {"Clang.Driver::RunInternal", (void *)Driver_RunInternal},
    {"Clang.Ast.AstReader::LoadInternal", (void *)AstReader_LoadInternal},
    {"Clang.Ast.Decl::GetKind", (void *)Decl_GetKind},
    {"Clang.Ast.Type::GetTypeClass", (void *)Type_GetTypeClass},
    {"Clang.Ast.Stmt::GetStmtClass", (void *)Stmt_GetStmtClass},
    {"Clang.Ast.Attr::GetKind", (void *)Attr_GetKind},
    {"Clang.Ast.Decl::GetTranslationUnitDecl", (void *)Decl_GetTranslationUnitDecl},
    {"Clang.Ast.Decl::GetLocation", (void *)Decl_GetLocation},
    {"Clang.Ast.Decl::GetSourceRange", (void *)Decl_GetSourceRange},
    {"Clang.Ast.Decl::GetFullSourceLoc", (void *)Decl_GetFullSourceLoc},
    {"Clang.Ast.Decl::GetOwningModule", (void *)Decl_GetOwningModule},
    {"Clang.Ast.Decl::GetAttrs", (void *)Decl_GetAttrs},
    {"Clang.Ast.Decl::DeclContext_GetParent", (void *)Decl_DeclContext_GetParent},
    {"Clang.Ast.Decl::DeclContext_GetDecls", (void *)Decl_DeclContext_GetDecls},
    {"Clang.Ast.NamedDecl::GetName", (void *)NamedDecl_GetName},
    {"Clang.Ast.TranslationUnitDecl::GetAstContext", (void *)TranslationUnitDecl_GetAstContext},
    {"Clang.Ast.AstContext::GetSourceManager", (void *)Ctx_GetSourceManager},
    {"Clang.Ast.AstContext::GetTranslationUnitDecl", (void *)Ctx_GetTranslationUnitDecl},
    {"Clang.Ast.AstContext::GetObjCInstanceType", (void *)Ctx_GetObjCInstanceType},
    {"Clang.Ast.AstContext::GetObjCNSStringType", (void *)Ctx_GetObjCNSStringType},
    {"Clang.Ast.AstContext::GetIntPtrType", (void *)Ctx_GetIntPtrType},
    {"Clang.Ast.AstContext::GetUIntPtrType", (void *)Ctx_GetUIntPtrType},
    {"Clang.Ast.AstContext::GetPointerDiffType", (void *)Ctx_GetPointerDiffType},
    {"Clang.Ast.AstContext::GetSizeType", (void *)Ctx_GetSizeType},
    {"Clang.Ast.AstContext::GetProcessIDType", (void *)Ctx_GetProcessIDType},
    {"Clang.Ast.AstContext::GetIntMaxType", (void *)Ctx_GetIntMaxType},
    {"Clang.Ast.AstContext::GetUIntMaxType", (void *)Ctx_GetUIntMaxType},
    {"Clang.Ast.AstContext::GetWideCharType", (void *)Ctx_GetWideCharType},
    {"Clang.Ast.AstContext::GetObjCIdDecl", (void *)Ctx_GetObjCIdDecl},
    {"Clang.Ast.AstContext::GetObjCSelDecl", (void *)Ctx_GetObjCSelDecl},
    {"Clang.Ast.AstContext::GetObjCClassDecl", (void *)Ctx_GetObjCClassDecl},
    {"Clang.Ast.AstContext::GetObjCProtocolDecl", (void *)Ctx_GetObjCProtocolDecl},
    {"Clang.SourceManager::GetPresumedLoc", (void *)SM_GetPresumedLoc},
    {"Clang.SourceManager::GetExpansionLoc", (void *)SM_GetExpansionLoc},
    {"Clang.SourceManager::IsInSystemHeader", (void *)SM_IsInSystemHeader},
    {"Clang.SourceManager::GetFileOffset", (void *)SM_GetFileOffset},
    {"Clang.SourceManager::GetMainFileID", (void *)SM_GetMainFileID},
    {"Clang.SourceManager::TranslateLineCol", (void *)SM_TranslateLineCol},
    {"Clang.SourceManager::GetBuffer", (void *)SM_GetBuffer},
    {"Clang.SourceManager::GetBufferAtSourceLocation", (void *)SM_GetBufferAtSourceLocation},
    {"Clang.FullSourceLoc::GetFileID", (void *)FSL_GetFileID},
    {"Clang.FullSourceLoc::GetExpansionLoc", (void *)FSL_GetExpansionLoc},
    {"Clang.FullSourceLoc::GetSpellingLoc", (void *)FSL_GetSpellingLoc},
    {"Clang.FullSourceLoc::GetIsInSystemHeader", (void *)FSL_GetIsInSystemHeader},
    {"Clang.FullSourceLoc::Dump", (void *)FSL_Dump},
    {"Clang.PresumedLoc::GetFileName", (void *)PresumedLoc_GetFileName},
};

} // namespace

extern "C" __attribute__((visibility("default"))) void libclang_mono_register_icalls() {
  for (const auto &registration : registrations)
    mono_add_internal_call(registration.name, registration.method);
}
